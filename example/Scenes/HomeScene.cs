using UnityEngine;

// Scene Home: the home page's controller; its coin counter carries CoinSetter.
static class HomeScene
{
    [Scene("Home")]
    static void Home() => Page();

    // the home page, as both home scenes hold it
    internal static HomeController Page()
    {
        var home = Host.Spawn<HomeController>("HomeController");
        home.transform.Find("cointText").gameObject.AddComponent<CoinSetter>();
        return home;
    }
}
