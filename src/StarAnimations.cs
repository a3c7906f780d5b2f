/*
 * Animates a star in stages. Start records its position and calls StartPlayingAnim, which sets the
 * scale to 0.1 and, after 0.3 s, bounces it to full size. It then hands off to StayingAnim, an
 * endless bob of scale and height on unscaled time. WinAnim is a separate burst that looks up
 * named children, hides the star, flares the light circle and center, and runs the win particle
 * for 1.8 s.
 */
using UnityEngine;
using DG.Tweening;

public class StarAnimations : MonoBehaviour
{
    private float lastTime = 0;
    private bool isCancled = false;

	float animDuration = 1.2f;
	float animMoveDistance = -0.16f;
	float animScale = 1.1f;

	Vector3 initPosition;
	Vector3 endPosition;
	Sequence tweenSequence;
	void Start ()
	{
		initPosition = transform.position;
		// animMoveDistance is negative, so subtracting it raises the end point: y = 2 gives an end
		// y of 2.16.
		endPosition = new Vector3 (initPosition.x, initPosition.y - animMoveDistance, initPosition.z);
		StartPlayingAnim ();
	}

	public void StartPlayingAnim()
	{
		// A zero-length tween applies the 0.1 scale at once.
		transform.DOScale (0.1f, 0f);
		Timer.Schedule (0.3f, () => {
			Sequence sequence = DOTween.Sequence ();
			sequence.Append (transform.DOScale (1f, 0.5f).SetEase (Ease.OutBounce));
			sequence.OnComplete (() => {
				StayingAnim ();
			});
		}, this);
	}

	public void StayingAnim()
	{
		// Each 2.4 s loop grows to 1.1 while rising for 1.2 s, then returns to scale 1 and the
		// start point; Join runs each move alongside its scale.
		tweenSequence = DOTween.Sequence ();
		tweenSequence.Append (transform.DOScale (animScale, animDuration));
		tweenSequence.Join (transform.DOMove (endPosition, animDuration));
		tweenSequence.Append (transform.DOScale (1f, animDuration));
		tweenSequence.Join (transform.DOMove (initPosition, animDuration));
		tweenSequence.SetUpdate (true);
		tweenSequence.SetLoops (-1);
	}

	public void WinAnim()
	{
		Transform starTransform = null;
		Transform circelTransform = null;
		Transform centerTransform = null;
		Transform winTransform = null;
		// The loop variable shadows the transform property. Enumerating a Transform yields its
		// direct children as objects, hence the cast. Names not found stay null.
		foreach(var transform in this.transform)
		{
			var childTransform = transform as Transform;
			if (childTransform.name.Equals ("Star")) {
				starTransform = childTransform;
			} else if (childTransform.name.Equals ("LightCircle")) {
				circelTransform = childTransform;
			} else if (childTransform.name.Equals ("LightCenter")) {
				centerTransform = childTransform;
			} else if (childTransform.name.Equals ("WinEffect")) {
				winTransform = childTransform;
			}
		}

		Sequence sequence = DOTween.Sequence ();
		sequence.Append (starTransform.DOScale (0f, 0.2f).SetEase (Ease.Flash));
		sequence.Append (circelTransform.DOScale (1.8f, 0.25f).SetEase (Ease.OutExpo));
		sequence.Join (circelTransform.GetComponent<SpriteRenderer> ().DOFade (0.2f, 0.25f).SetEase (Ease.OutExpo));
		sequence.Join (centerTransform.DOScale (1.5f, 0.25f).SetEase (Ease.OutExpo));
		// Fires 0.02 s in, during the star's 0.2 s shrink, and stops the particle 1.8 s later
		// through a Timer tied to this component.
		sequence.InsertCallback (0.02f, ()=> {
			var winParticle = winTransform.gameObject.GetComponent<ParticleSystem>();
			winParticle.Play();
			Timer.Schedule(1.8f, ()=>{
				winParticle.Stop();
			},this);
		});

		// WinEffect is not among the objects deactivated here.
		sequence.OnComplete (() => {
			starTransform.gameObject.SetActive (false);
			circelTransform.gameObject.SetActive (false);
			centerTransform.gameObject.SetActive (false);
		});

    }
}
