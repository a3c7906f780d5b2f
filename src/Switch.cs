/*
 * Two-state toggle view: Reset sets the state and Toggle flips it. Both swap the background sprite
 * and show exactly one of the on and off handle images.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(Button))]

public class Switch : MonoBehaviour
{
	[SerializeField] protected Image bgImage;

	[SerializeField] protected Image onHandleImage;

	[SerializeField] protected Image offHandleImage;

	[SerializeField] protected Sprite onBgSprite;

	[SerializeField] protected Sprite offBgSprite;

	protected bool isOn;

	public bool IsOn { get { return this.isOn; } }

	public void Reset(bool isOn)
	{
		this.isOn = isOn;
		// Only Reset activates the background; Toggle leaves it as it is.
		bgImage.gameObject.SetActive(true);
		this.UpdateState();
	}

	public void Toggle()
	{
		this.isOn = !this.isOn;
		this.UpdateState();
	}

	private void UpdateState()
	{
		if (this.isOn)
		{
			this.bgImage.sprite = onBgSprite;
			this.onHandleImage.gameObject.SetActive(true);
			this.offHandleImage.gameObject.SetActive(false);
		}
		else
		{
			this.bgImage.sprite = offBgSprite;
			this.onHandleImage.gameObject.SetActive(false);
			this.offHandleImage.gameObject.SetActive(true);
		}
	}
}
