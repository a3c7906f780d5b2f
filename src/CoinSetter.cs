using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// a page's coin counter: shows the coin count, and is where granted coins fly to while it is shown
public class CoinSetter : MonoBehaviour
{
    public static List<Transform> CoinTransforms = new List<Transform>();
    public static bool isPositionRight;

    private string pageName;

    void OnEnable()
    {
        CoinTransforms.Add(transform);
        Reg.OnCoinCountChanged.AddListener(OnCoinCountChanged);
        OnCoinCountChanged();
    }

    void OnDisable()
    {
        CoinTransforms.Remove(transform);
        Reg.OnCoinCountChanged.RemoveListener(OnCoinCountChanged);
    }

    void OnCoinCountChanged()
    {
        GetComponent<Text>().text = GameRecord.CoinsVolume.ToString();
    }

    public void SetPageName(string name)
    {
        pageName = name;
    }
}
