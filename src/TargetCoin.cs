/*
 * Shows a rising, fading coin where this object sits when the catch_coin event names it, then
 * hides the object. The listener is added in Start and removed in OnDestroy.
 */
using DG.Tweening;
using UnityEngine;

public class TargetCoin : MonoBehaviour
{
    [SerializeField] private CoinCanvas coinCanvasPrefab;

    void Start()
    {
        Reg.EventDispatcher.AddEventListener<AppEvent<GameObject>>("catch_coin",
            GainCoins);
    }

    private void OnDestroy()
    {
        Reg.EventDispatcher.RemoveEventListener<AppEvent<GameObject>>("catch_coin", GainCoins);
    }

    private void GainCoins(AppEvent<GameObject> eve)
    {
        // Every instance gets each catch_coin event, so only the object passed as the payload
        // reacts.
        if (eve.data != gameObject) return;
        var coinPos = Camera.main.WorldToScreenPoint(transform.position);
        coinPos.z = 0f;

        var canvas = Instantiate(coinCanvasPrefab);
        canvas.Coin.transform.position = coinPos;
        var dur = 1f;
        var se = DOTween.Sequence();
        se.Append(canvas.Coin.transform.DOMoveY(canvas.Coin.transform.position.y + 400, dur));
        se.Join(canvas.Coin.transform.DOScale(Vector3.one * 1.2f, 0.2f));
        se.Join(canvas.Coin.DOFade(0, 0.4f).SetDelay(0.4f));

        // Runs on unscaled time, so the tween still plays when timeScale is zero.
        se.SetUpdate(true);
        se.OnComplete(() => Destroy(canvas.gameObject));

        // The object is hidden, not destroyed, so its listener stays registered.
        gameObject.SetActive(false);
    }
}
