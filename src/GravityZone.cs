/*
 * When the Player enters, broadcasts its gravityScale on change_gravity_scale and
 * ball_gravity_scale. Every zone listens to the latter and shows sprite index 1 when the broadcast
 * scale has the same sign as its own, and index 0 otherwise, so each sprite array needs at least
 * two entries.
 */
using UnityEngine;

public class GravityZone : MonoBehaviour
{
	[SerializeField]
	protected SpriteRenderer bgRenderer;

	[SerializeField]
	protected SpriteRenderer flagRenderer;

	[SerializeField]
	protected float gravityScale;

	[SerializeField]
	protected Sprite[] bgSprite;

	[SerializeField]
	protected Sprite[] topSprite;

	[SerializeField]
	protected Sprite[] bottomSprite;

	void Awake()
	{
		bgRenderer.sprite = bgSprite[0];
		// A gravityScale of zero counts as not positive here and picks the top sprite.
		flagRenderer.sprite = gravityScale > 0 ? bottomSprite[0] : topSprite[0];

		Reg.EventDispatcher.AddEventListener<AppEvent<float>>("ball_gravity_scale", OnWakeUp);
	}

	void OnDestroy()
	{
		Reg.EventDispatcher.RemoveEventListener<AppEvent<float>>("ball_gravity_scale", OnWakeUp);
	}


	void OnWakeUp(AppEvent<float> appEvent)
	{
		float scale = appEvent.data;
		// For example, own -1 and broadcast -2 give 2, so index 1; a zero on either side gives 0
		// and index 0. Because a zone also hears its own dispatch, entering a nonzero zone
		// switches it to index 1.
		if(scale * gravityScale > 0)
		{
			bgRenderer.sprite = bgSprite[1];
			flagRenderer.sprite = gravityScale > 0 ? bottomSprite[1] : topSprite[1];
		}
		else
		{
			bgRenderer.sprite = bgSprite[0];
			flagRenderer.sprite = gravityScale > 0 ? bottomSprite[0] : topSprite[0];
		}
	}


	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
			Reg.EventDispatcher.DispatchEventWith<float>("change_gravity_scale", gravityScale);
			Reg.EventDispatcher.DispatchEventWith<float>("ball_gravity_scale", gravityScale);
		}
	}
}
