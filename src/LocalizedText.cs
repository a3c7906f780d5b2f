/*
 * Sets the Text on its own GameObject from a localization key, at Start or whenever SetKey is
 * called. It also offers static helpers for lookups in code.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
	[SerializeField] bool toUpper = false;
	[SerializeField] string localizedKey = string.Empty;
	[SerializeField] string format = string.Empty;
	void Start()
	{
		SetLocalizedText();
	}

	public void SetLocalizedText()
	{
		var text = gameObject.GetComponent<Text>();

		if (text != null && !string.IsNullOrEmpty(localizedKey))
		{
			var final_text = LanguageManager.Instance.Get(localizedKey);

			// Uppercasing runs before formatting, so only the localized value is uppercased:
			// "Score" with the format "{0}:" becomes "SCORE:".
			if (toUpper)
			{
				final_text = final_text.ToUpper();
			}
			if(!string.IsNullOrEmpty(format))
			{
				final_text = string.Format(format, final_text);
			}
			text.text = final_text;
		}
	}

	public void SetKey(string key)
	{
		localizedKey = key;
		SetLocalizedText ();
	}

	public static string Text(string key)
	{
		// A missing entry becomes an empty string, so Format then gets an empty pattern and
		// returns an empty string.
		return LanguageManager.Instance.Get(key)??string.Empty;
	}

	public static string Format(string key, params object[] args)
	{
		var fmt = Text(key);
		return string.Format(fmt, args);
	}
}
