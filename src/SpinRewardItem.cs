/*
 * Fills a wheel cell from a SpinRewardItemValue and clears its marks, which the spin later turns
 * on through the two setters. GetIconSprite hands the loaded icon back out.
 */
using UnityEngine;
using UnityEngine.UI;

// a cell of the big spin wheel: the prize's icon and amount, lit while the spin passes it
public class SpinRewardItem : MonoBehaviour
{
    [SerializeField] private Image iconImage;
    [SerializeField] private Text valueText;
    [SerializeField] private GameObject hilight;
    [SerializeField] private GameObject selectedMark;

    public void SetItemValue(SpinRewardItemValue value)
    {
        bool isEmpty = value.itemType == SpinRewardItemType.Empty;
        // Empty hides the icon, though its sprite is still loaded by name on the next line.
        iconImage.gameObject.SetActive(!isEmpty);
        iconImage.sprite = Resources.Load<Sprite>("Images/Spin/ic_" + value.itemType.ToString().ToLower());
        // DoubleCoins shows 200% and Stickman shows RARE whatever the value; Booster1 or Booster2
        // with value 3 shows Boost X3; Empty shows nothing; any other type with value 50 shows
        // +50.
        valueText.text = value.itemType == SpinRewardItemType.DoubleCoins ? "200%"
            : value.itemType == SpinRewardItemType.Stickman ? "RARE"
            : value.itemType == SpinRewardItemType.Booster1 || value.itemType == SpinRewardItemType.Booster2 ? "Boost X" + value.itemValue
            : isEmpty ? "" : "+" + value.itemValue;
        Reset();
    }

    public void SetHilightShowing(bool isShowing)
    {
        hilight.SetActive(isShowing);
    }

    public void SetSelected()
    {
        selectedMark.SetActive(true);
    }

    public void Reset()
    {
        hilight.SetActive(false);
        selectedMark.SetActive(false);
    }

    public Sprite GetIconSprite()
    {
        return iconImage.sprite;
    }
}
