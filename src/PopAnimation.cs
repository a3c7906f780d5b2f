/*
 * Pops the object in: scale starts at startScale, and after delayTime it overshoots to 110% of
 * scaleValue, then settles to scaleValue.
 */
using DG.Tweening;
using UnityEngine;

public class PopAnimation : MonoBehaviour
{
    public float startScale = 0f;
    public float duration = 0.2f;
    public float delayTime = 0.4f;
    public float scaleValue = 1f;
    private void Awake()
    {
        // Zeroing the scale in Awake keeps the object invisible until Start applies startScale.
        gameObject.transform.localScale = Vector3.zero;
    }

    void Start()
    {
        this.gameObject.transform.localScale = new Vector3(startScale, startScale, 1f);
        gameObject.transform.DOScale(new Vector3(scaleValue, scaleValue, 1f) * 1.1f, duration).SetDelay(delayTime).OnComplete(() =>
        {
            // The settle takes 1.5 times duration; 0.2 gives 0.3 s.
            gameObject.transform.DOScale(new Vector3(scaleValue, scaleValue, 1f), duration*3/2);
        });
    }
}
