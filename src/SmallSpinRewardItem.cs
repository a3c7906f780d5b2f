using UnityEngine;
using UnityEngine.UI;

// a cell of the small spin's row: the prize's icon and amount, lit while the spin passes it
public class SmallSpinRewardItem : MonoBehaviour
{
    [SerializeField] private Image iconImage;
    [SerializeField] private Text valueText;
    [SerializeField] private GameObject hilight;
    [SerializeField] private GameObject selectedMark;

    public void SetItemValue(SpinRewardItemValue value)
    {
        iconImage.sprite = Resources.Load<Sprite>("Images/Spin/ic_" + value.itemType.ToString().ToLower());
        valueText.text = value.itemType == SpinRewardItemType.Hint ? "HINT" : "+" + value.itemValue;
        hilight.SetActive(false);
        selectedMark.SetActive(false);
    }

    public void SetHilightShowing(bool isShowing)
    {
        hilight.SetActive(isShowing);
    }

    public void SetSelected()
    {
        selectedMark.SetActive(true);
    }
}
