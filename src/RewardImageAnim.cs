/*
 * Start pulses the image between 1.1x and 1x scale in an endless 1.6 s loop on unscaled time, and
 * plays the particle system if one is set. StopAnim kills that loop, destroys the particle and
 * stops the shine image's RotateAnimation.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RewardImageAnim : MonoBehaviour
{
	[SerializeField] protected ParticleSystem particle;
	[SerializeField] Image shineImage;
	[SerializeField] Image image;
	
	Sequence sequence;
	
	void Start ()
	{
		sequence = DOTween.Sequence();
		sequence.Append(image.transform.DOScale(Vector3.one * 1.1f,0.8f));
		sequence.Append(image.transform.DOScale(Vector3.one * 1f,0.8f));
		sequence.SetLoops(-1);
		sequence.SetUpdate(true);
		sequence.Play();
		if (particle != null) {
			particle.gameObject.SetActive (true);
			particle.Play ();
		}
	}

	public void StopAnim()
	{
		if (sequence != null) {
			sequence.Kill ();
		}
		if (particle != null)
			Destroy (particle);
		if (shineImage) {
			var rotateAnim = shineImage.GetComponent<RotateAnimation> ();
			if (rotateAnim)
				rotateAnim.StopAnim ();
		}
	}
}
