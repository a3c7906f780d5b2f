/*
 * Fills one stage card from a StickStageLevel and labels it against the player's current stage
 * level. Stages at or below the current level read "Unlocked" or "Current". Later stages get the
 * grayscale material and read "Next" for the one just after and "Locked" beyond it. With a current
 * level of 3: stage 2 is Unlocked, 3 is Current, 4 is Next and 5 is Locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageShowcaseCell : MonoBehaviour {

    [SerializeField]
    Text statusText;
    [SerializeField]
    Text nameText;
    [SerializeField]
    Text heartsText;

    [SerializeField]
    Image previewImage;
    [SerializeField]
    Material grayscaleMeterial;

    StickStageLevel stageInfo;

    public void SetStageInfo(StickStageLevel stageLevelInfo, Sprite sprite)
    {
        stageInfo = stageLevelInfo;
        nameText.text = stageInfo.name;
        heartsText.text = stageInfo.hearts.ToString();
        previewImage.sprite = sprite;
        // A stage with 0 hearts hides its heart count.
        if (stageInfo.hearts == 0)
        {
            heartsText.gameObject.SetActive(false);
        }

        int currentLevel = StickUpgradeManager.Instance.GetStageLevel();

        // 代表對使用者可見
        if (stageInfo.level <= currentLevel)
        {
            // 解鎖
            if (currentLevel == stageLevelInfo.level)
            {
                // 目前所在關卡
                statusText.text = "Current";
            }
            else
            {
                statusText.text = "Unlocked";
            }
        }
        else
        {
            // 關起來
            previewImage.material = grayscaleMeterial;
            if (currentLevel + 1 == stageLevelInfo.level)
            {
                statusText.text = "Next";
            }
            else
            {
                statusText.text = "Locked";
            }
        }
    }
}
