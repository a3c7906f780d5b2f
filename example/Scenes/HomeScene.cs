using UnityEngine;

// Scene Home: the home page's controller with its buttons wired; its coin counter carries CoinSetter.
static class HomeScene
{
    [Scene("Home")]
    static void Home() => Page();

    // the home page, as both home scenes hold it
    internal static HomeController Page()
    {
        var home = Host.Spawn<HomeController>("HomeController");
        home.transform.Find("cointText").gameObject.AddComponent<CoinSetter>();
        SettingsScene.Wire(home, "challengeButton", home.OnChallengeClicked);
        SettingsScene.Wire(home, "shopButton", home.OnBottleShopClicked);
        SettingsScene.Wire(home, "removeAdButton", home.OnRemoveAdsClicked);
        return home;
    }
}
