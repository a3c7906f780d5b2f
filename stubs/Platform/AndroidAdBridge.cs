// Stands in for the ad network's Unity bridge: every ad unit fills (loaded on the next frame); a shown ad rewards, then closes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidAdBridge
{
    static AndroidAdBridge instance;
    public static AndroidAdBridge Instance => instance ??= new AndroidAdBridge();

    readonly HashSet<int> loaded = new HashSet<int>();
    readonly Dictionary<int, Action> onLoaded = new Dictionary<int, Action>(), onRewarded = new Dictionary<int, Action>(), onClosed = new Dictionary<int, Action>();

    // The SDK preloads each unit the game registers.
    public void RegisterAdLoaded(int id, Action a) { onLoaded[id] = a; LoadAd(id); }
    public void RegisterAdRewarded(int id, Action a) => onRewarded[id] = a;
    public void RegisterAdClosed(int id, Action a) => onClosed[id] = a;
    public void RegisterAdClicked(int id, Action a) { }
    public void RegisterAdFailure(int id, Action a) { }

    static void Fire(Dictionary<int, Action> callbacks, int id)
    {
        if (callbacks.TryGetValue(id, out Action a)) a();
    }

    public void LoadAd(int id) => PlatformUtils.Later(() => { loaded.Add(id); Fire(onLoaded, id); });

    public void ShowAd(int id)
    {
        Debug.Log("ad: show " + id);
        loaded.Remove(id);
        PlatformUtils.Later(() => { Fire(onRewarded, id); Fire(onClosed, id); });
    }

    public bool IsAdLoaded(int id) => loaded.Contains(id);
    public bool IsAdLoadedWhenShow(int id) => loaded.Contains(id);
    public bool IsLoadAdOnVideoClose(int id) => !loaded.Contains(id);
    public void logMsg(string msg) => Debug.Log(msg);
    public string GetTransferFlowAds() => "{\"offers\":[]}";
}
