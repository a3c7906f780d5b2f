/*
 * Keeps the stage's two upgrade buttons showing what StickUpgradeManager currently offers. They
 * are set at Start and again whenever Reg.OnRefreshUpgradeButton fires, until the object is
 * destroyed. It also loads stage prefabs by type and level.
 */
using UnityEngine;

public class StageController : MonoBehaviour
{
    [SerializeField]
    public GameObject[] floorLightsArray;

    [SerializeField]
    StageUpgradeButton itemUpgradeButton;
    [SerializeField]
    StageUpgradeButton stickmanUpgradeButton;

    void Start()
    {
        RefreshUpgradeButtons();
        Reg.OnRefreshUpgradeButton.AddListener(RefreshUpgradeButtons);
    }

    void OnDestroy()
    {
        Reg.OnRefreshUpgradeButton.RemoveListener(RefreshUpgradeButtons);
    }

    // 升级按钮显示当前可买的道具和小人
    void RefreshUpgradeButtons()
    {
        itemUpgradeButton.SetContent(StickUpgradeManager.Instance.GetCurrentUpgradeItem(), StageUpgradeButtonType.ItemUpgrade);
        stickmanUpgradeButton.SetContent(StickUpgradeManager.Instance.GetCurrentStickmanUpgradeItem(), StageUpgradeButtonType.StickmanUpgrade);
    }

    public GameObject GetItemPrefabByType(StickUpgradeType type, int level)
    {
        // The path joins the type's name and the level, so a type named Foo at level 2 gives
        // Prefabs/Stage/Foo_2; Resources.Load returns null when no such prefab exists.
        return Resources.Load<GameObject>(string.Format("Prefabs/Stage/{0}_{1}", type, level));
    }
}
