/*
 * Loads the text table for the saved language, English by default, and looks up strings by key.
 * Switching language replaces the singleton and raises Reg.OnLanguageChanged.
 */
using SimpleJSON;
using UnityEngine;

public class LanguageManager
{
    private static LanguageManager instance;
    public static LanguageManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LanguageManager();
            }
            return instance;
        }
    }

    // strings.json: one table of key -> text per language, each with its "lang_name"
    private JSONNode strings;
    private string lang;

    private LanguageManager()
    {
        lang = PlayerPrefs.GetString("game_lang", "en");
        strings = JSON.Parse(Resources.Load<TextAsset>("strings").text)[lang];
    }

    public string Get(string key)
    {
        var text = strings[key].Value;
        // A missing or empty entry falls back to the key itself.
        return text == "" ? key : text;
    }

    public string GetDisplayLang()
    {
        return Get("lang_name");
    }

    public void SelectLang(string lang)
    {
        PlayerPrefs.SetString("game_lang", lang);
        // The new instance reloads the table; code still holding the old instance keeps the old
        // language.
        instance = new LanguageManager();
        Reg.OnLanguageChanged.Invoke();
    }
}
