/*
 * On start, floats the number to local y 300 over 1.6 s and fades it out from 0.6 s to 1.6 s,
 * using unscaled time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TextPlusAnim : MonoBehaviour {
    [SerializeField]
    public Text number;
    // Use this for initialization
    void Start () {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(number.transform.DOLocalMoveY(300f, 1.6f));
        sequence.InsertCallback(0.6f, () =>
        {
            number.DOFade(0f, 1f);
        });
        sequence.SetUpdate(true);
    }
}
