/*
 * Tracks the scene skin: which skins are bought, which is selected, and a trial skin that
 * overrides the selection for the life of this object without being saved. The background sprites
 * and obstacle colors all derive from CurrentSkinType, and SelectSkin fires both change events so
 * listeners can reload them.
 */
using System;
using UnityEngine;

public class SceneSkinManager : MonoSingleton<SceneSkinManager>
{
    private const string PREF_KEY_SELECTED_SKIN = "selected_scene_skin";
    private const string PREF_KEY_PAID_SKIN_ = "paid_scene_skin_";

    // 障碍物颜色：[皮肤][SceneSkinColorType]
    private static readonly Color[][] skinColors =
    {
        new[] { new Color(0.2f, 0.2f, 0.2f), new Color(0.4f, 0.4f, 0.4f) },
        new[] { new Color(0.27f, 0.55f, 0.85f), new Color(0.98f, 0.75f, 0.25f) },
        new[] { new Color(0.95f, 0.45f, 0.65f), new Color(0.55f, 0.35f, 0.85f) },
    };

    public event Action OnSkinBgChanged;
    public event Action OnSkinColorChanged;

    // 试用（视频解锁）的皮肤只在本次有效，不保存
    private SceneSkinType? trialSkinType;

    public SceneSkinType CurrentSkinType
    {
        // A trial skin wins over the saved one; with nothing saved, the skin is Default.
        get { return trialSkinType ?? (SceneSkinType)CPlayerPrefs.GetInt(PREF_KEY_SELECTED_SKIN, (int)SceneSkinType.Default); }
    }

    public Sprite CurrentColorBgSprite
    {
        // File names use the skin's enum name in lower case.
        get { return Resources.Load<Sprite>("Images/Skins/color_bg_" + CurrentSkinType.ToString().ToLower()); }
    }

    public Sprite CurrentBgSprite
    {
        get { return Resources.Load<Sprite>("Images/Skins/bg_" + CurrentSkinType.ToString().ToLower()); }
    }

    public Color GetColorByType(SceneSkinColorType colorType)
    {
        // The row is the skin's enum value and the column is the color type's, so rows must follow
        // the enum order; a skin value past the last row throws IndexOutOfRangeException.
        return skinColors[(int)CurrentSkinType][(int)colorType];
    }

    public bool IsPaidForSkin(SceneSkinType skinType)
    {
        // Default is always owned, with no stored flag.
        return skinType == SceneSkinType.Default || CPlayerPrefs.GetBool(PREF_KEY_PAID_SKIN_ + skinType, false);
    }

    public void PaidForSkin(SceneSkinType skinType)
    {
        CPlayerPrefs.SetBool(PREF_KEY_PAID_SKIN_ + skinType, true);
        CPlayerPrefs.Save();
    }

    public void SelectSkin(SceneSkinType skinType, bool isTrial)
    {
        if (isTrial)
        {
            trialSkinType = skinType;
        }
        else
        {
            // A saved selection ends any trial.
            trialSkinType = null;
            CPlayerPrefs.SetInt(PREF_KEY_SELECTED_SKIN, (int)skinType);
            CPlayerPrefs.Save();
        }
        // Both events fire for trial and saved selections alike.
        if (OnSkinBgChanged != null)
        {
            OnSkinBgChanged();
        }
        if (OnSkinColorChanged != null)
        {
            OnSkinColorChanged();
        }
    }
}
