/*
 * Plays a burst of coin sprites that fly from a world point to the coin counter, then credits the
 * coins. Each AddCoins overload instantiates the prefab from Resources, picks a sprite count and
 * calls PlayCoinsAnimation. That method joins one scale-and-path tween per sprite into a master
 * sequence. The master sequence's kill callback credits the coins, plays a sound, dispatches an
 * event and destroys the instance.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class AddCoinsAnimation : MonoBehaviour {

    public GameObject coinImagePrefab;
    public Transform coinAnimContainer;

    void PlayCoinsAnimation(int coins, Vector3 from, int numAnimCoins)
    {
        // Master sequence; with numAnimCoins of zero it holds only this 0.01 s interval, so the
        // coins are still credited almost at once.
        var sequence1 = DOTween.Sequence();
        sequence1.AppendInterval(0.01f);
        for (int i = 0; i < numAnimCoins; i++)
        {
            GameObject coinAnimObj = Instantiate(coinImagePrefab);
            coinAnimObj.transform.position = from;
            coinAnimObj.transform.SetParent(coinAnimContainer);
            coinAnimObj.SetActive(true);
            coinAnimObj.transform.localScale = Vector3.one * 0.05f;

            Vector3 position = coinAnimObj.transform.position;
            float x = position.x;
            float y = position.y;
            float z = position.z;

            var offsetX = x + UnityEngine.Random.Range(-0.6f, 0.6f);

            coinAnimObj.transform.position = new Vector3(offsetX, y, z);


            // Targets the most recently registered coin transform; with none registered it falls
            // back to a point derived from the screen size, e.g. 1080x1920 gives (5.4, 9.6, 0).
            Vector3 toPos = CoinSetter.CoinTransforms.Count > 0 ? CoinSetter.CoinTransforms.Last().position : new Vector3(Screen.width/200f, Screen.height/200f);

            Vector3 [] path = GetMovePath.GetDiamondMovePath(coinAnimObj.transform.position, toPos, ParticleMoveType.LeftUp).ToArray();


            var tweener = DOTween.Sequence();

            tweener.Append(coinAnimObj.transform.DOScale(Vector3.one, 0.3f));
            tweener.Join(coinAnimObj.transform.DOPath(path, 0.8f, PathType.Linear, PathMode.Full3D, 10));

            tweener.OnComplete(() => {
                Destroy(coinAnimObj);
            });

            // Coin i gets a delay of i * 0.05 s, so with 10 coins the delays run from 0 to 0.45 s.
            if (i == 0)
            {
                sequence1.Join(tweener);
            } else {
                sequence1.Join(tweener.SetDelay(i * 0.05f));
            }
        }

        // Fires when the sequence finishes and is auto-killed; the full coins argument is credited
        // however many sprites were shown.
        sequence1.OnKill(() =>
        {
            GameRecord.AddCoins(coins);
            SoundHelper.Collect();
            Reg.EventDispatcher.DispatchEvent("close_add_coins_complete");
            Destroy(gameObject);
        });
        sequence1.SetUpdate(true);
    }

    public static void AddCoins(int coins, Vector3 from, bool caclCoinNum = true)
    {
        AddCoinsAnimation addIcon = Resources.Load<AddCoinsAnimation>("Dialogs/AddCoinsAnimation");
        AddCoinsAnimation AddCoinsNew = Instantiate(addIcon);

        AddCoinsNew.GetComponent<Canvas>().worldCamera = Camera.main;
        int numAnimCoins = caclCoinNum ? UserStrategy.CalculateAnimCoins(coins) : coins;
        AddCoinsNew.PlayCoinsAnimation(coins, from, numAnimCoins);
    }

    public static void AddCoins(int coins, Vector3 from, int coinMultiplier)
    {
        AddCoinsAnimation addIcon = Resources.Load<AddCoinsAnimation>("Dialogs/AddCoinsAnimation");
        AddCoinsAnimation AddCoinsNew = Instantiate(addIcon);

        AddCoinsNew.GetComponent<Canvas>().worldCamera = Camera.main;
        // Multiplies only the sprite count: coins 100 with multiplier 2 shows twice the sprites of
        // a plain call but still credits 100.
        int numAnimCoins = UserStrategy.CalculateAnimCoins(coins) * coinMultiplier;
        AddCoinsNew.PlayCoinsAnimation(coins, from, numAnimCoins);
    }

}
