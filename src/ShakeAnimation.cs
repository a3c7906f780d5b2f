/*
 * Every `interval` seconds, wobbles the local Z rotation through 15, -12, 9 and -6 degrees and
 * back to 0, looping without end.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class ShakeAnimation : MonoBehaviour
{
    public float interval = 10;
	void Start ()
	{
		Sequence sequence = DOTween.Sequence ();
		sequence.AppendInterval (interval);
		// Five 0.2 s steps make each shake last 1 s, so with interval 10 a full cycle takes 11 s.
		sequence.Append (transform.DOLocalRotate (new Vector3 (0, 0, 15), 0.2f));
		sequence.Append (transform.DOLocalRotate (new Vector3 (0, 0, -12), 0.2f));
		sequence.Append (transform.DOLocalRotate (new Vector3 (0, 0, 9), 0.2f));
		sequence.Append (transform.DOLocalRotate (new Vector3 (0, 0, -6), 0.2f));
		sequence.Append (transform.DOLocalRotate (new Vector3 (0, 0, 0), 0.2f));
		sequence.SetLoops (-1);
	}
}
