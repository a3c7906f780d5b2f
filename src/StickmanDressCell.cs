/*
 * Renders one cell in the stickman dress list. It shows the stickman's sprite, or its shade when
 * locked, marks rare items, and highlights itself when its level is the selected one. A click
 * selects the stickman in StickUpgradeManager and broadcasts the level through
 * Reg.OnStageStickmanChanged. Every live cell listens to that event, so all cells restyle
 * together. SetStickInfo must run before any click or event, because both read stickUpgradeItem.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StickmanDressCell : MonoBehaviour
{

    [SerializeField]
    private Button bgButton;

    [SerializeField]
    private Image contentImage;

    [SerializeField]
    private Image stickmanImage;

    [SerializeField]
    private Image rareImage;

    [SerializeField]
    private Sprite unlockedBg;

    [SerializeField]
    private Sprite selectedBg;

    private StickUpgradeItem stickUpgradeItem;

    private void Start()
    {
        Reg.OnStageStickmanChanged.AddListener(OnStickmanLevelChanged);
    }
    private void OnDestroy()
    {
        Reg.OnStageStickmanChanged.RemoveListener(OnStickmanLevelChanged);
    }

    public void SetStickInfo(StickUpgradeItem stickUpgradeItem, bool isLocked)
    {
        this.stickUpgradeItem = stickUpgradeItem;

        Sprite itemSprite = isLocked ? StickUpgradeManager.Instance.GetStickmanShade(stickUpgradeItem) : StickUpgradeManager.Instance.GetStickmanSprite(stickUpgradeItem);
        int currentLevel = StickUpgradeManager.Instance.GetCurrentStickmanLevel();
            AdjustCurrentLevel(currentLevel);
        bgButton.interactable = !isLocked;
        // SetNativeSize sizes the image to its sprite, and this scale then draws a locked shade at
        // 1x and an unlocked sprite at 2x.
        stickmanImage.transform.localScale = (isLocked ? 1 : 2) * Vector3.one;
        stickmanImage.sprite = itemSprite;
        stickmanImage.SetNativeSize();

        rareImage.gameObject.SetActive(stickUpgradeItem.is_rare);
    }

    public void OnClicked()
    {
        int currentLevel = StickUpgradeManager.Instance.GetCurrentStickmanLevel();
        // Clicking the already selected level changes nothing and sends no event.
        if (stickUpgradeItem.level == currentLevel)
        {
            return;
        }

        // Items with an id above zero are selected by id, and all others by level.
        if (stickUpgradeItem.id > 0)
        {
            StickUpgradeManager.Instance.SelectStickmanWithId(stickUpgradeItem.id);
        }
        else
        {
            StickUpgradeManager.Instance.SelectStickmanWithLevel(stickUpgradeItem.level);
        }


        Reg.OnStageStickmanChanged.Invoke(stickUpgradeItem.level);

    }

    private void OnStickmanLevelChanged(int currentLevel)
    {
        AdjustCurrentLevel(currentLevel);
    }

    private void AdjustCurrentLevel(int currentLevel)
    {
        bool isSelected = currentLevel == stickUpgradeItem.level;
        bgButton.GetComponent<Image>().sprite = isSelected ? selectedBg : unlockedBg;
        // The selected cell grows from 380x510 to 444x580, and contentImage is hidden through
        // alpha 0.
        bgButton.GetComponent<RectTransform>().sizeDelta = isSelected ? new Vector2(444, 580) : new Vector2(380, 510);
        UnityUtil.SetAlpha(contentImage, isSelected ? 0 : 1);
    }
}
