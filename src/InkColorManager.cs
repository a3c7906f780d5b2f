/*
 * Lists the ink colors for the shop and tracks which are bought and which is selected, all in
 * PlayerPrefs. Black is free and counts as paid without any stored flag; every other color costs
 * 300 coins.
 */
using System.Collections.Generic;

public class InkColorManager : MonoSingleton<InkColorManager>
{
    private const string PREF_KEY_SELECTED_INK_COLOR = "selected_ink_color";
    private const string PREF_KEY_PAID_INK_COLOR_ = "paid_ink_color_";
    private const int INK_COLOR_COST = 300;

    public InkColorType CurrentColorType
    {
        // Black until a color has been selected.
        get { return (InkColorType)CPlayerPrefs.GetInt(PREF_KEY_SELECTED_INK_COLOR, (int)InkColorType.Black); }
    }

    public List<InkBottleInfo> GetBottleInfos()
    {
        List<InkBottleInfo> infos = new List<InkBottleInfo>();
        // The range includes both ends, so every value from InkColorTypeStart to InkColorTypeEnd
        // gets a bottle.
        for (InkColorType type = InkColorType.InkColorTypeStart; type <= InkColorType.InkColorTypeEnd; type++)
        {
            infos.Add(new InkBottleInfo { Type = PropItemType.InkColor, ColorType = type, CostCoin = type == InkColorType.Black ? 0 : INK_COLOR_COST, IsPaid = IsPaidForColor(type) });
        }
        return infos;
    }

    private bool IsPaidForColor(InkColorType type)
    {
        // The purchase key ends with the enum member's name, so renaming a member hides an earlier
        // purchase.
        return type == InkColorType.Black || CPlayerPrefs.GetBool(PREF_KEY_PAID_INK_COLOR_ + type, false);
    }

    public void PaidForColor(InkColorType type)
    {
        CPlayerPrefs.SetBool(PREF_KEY_PAID_INK_COLOR_ + type, true);
    }

    public void SelectColor(InkColorType type)
    {
        CPlayerPrefs.SetInt(PREF_KEY_SELECTED_INK_COLOR, (int)type);
        CPlayerPrefs.Save();
    }
}
