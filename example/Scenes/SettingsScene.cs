using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Scene Settings: the sliding panel, the page's controller (save/load hidden until FB connects),
// the account box inside the login object, and a title text that follows the language.
static class SettingsScene
{
    [Scene("Settings")]
    static void Settings()
    {
        var panel = Host.Spawn<RectTransform>("Panel", Host.Spawn<Canvas>("Canvas").transform);
        var page = Host.Spawn<SettingsController>("SettingsController", panel);
        Wire(page, "saveButton", page.OnSaveDataClicked).gameObject.SetActive(false);
        Wire(page, "loadButton", page.OnLoadDataClicked).gameObject.SetActive(false);
        page.transform.Find("fbConnectObject").gameObject.AddComponent<Button>().onClick.AddListener(page.OnFBConnectClicked);
        var login = Host.Spawn<SettingLogin>("SettingLogin", page.transform.Find("loginObj"));
        Wire(login, "loginButton", login.OnLoginClick);
        Wire(login, "trailVIPButton", login.OnTrailClick);
        Set(login, "backgroundSprites", new[] { new Sprite(), new Sprite() });
        Set(login, "vipTagSprites", new[] { new Sprite(), new Sprite() });
        var title = Host.Spawn<AutoLocalizedText>("title", panel);
        title.gameObject.AddComponent<Text>();
        Set(title.GetComponent<LocalizedText>(), "localizedKey", "settings");
    }

    // the button of that name under the owner calls the handler, as wired in the scene
    internal static Button Wire(Component owner, string name, UnityEngine.Events.UnityAction handler)
    {
        var button = owner.transform.Find(name).GetComponent<Button>();
        button.onClick.AddListener(handler);
        return button;
    }

    static void Set(Component owner, string field, object value) =>
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);
}
