/*
 * Replaces the floor light children under floorLightsPs1 and floorLightsPs2 with the prefab for
 * the Light upgrade level, then returns those two parent objects. Unlike
 * StageLightsFrameController it sets up no spotlights. A level below 1 leaves the floor lights
 * unchanged instead of using the first prefab.
 */
using UnityEngine;

public class StageLightsFrameController2 : MonoBehaviour
{
    [SerializeField]
    public GameObject[] lightsArray = null;
    [SerializeField]
    public GameObject floorLightsPs1 = null;
    [SerializeField]
    public GameObject floorLightsPs2 = null;
    StageController stageController = null;

    /// <summary>
    /// Stores stageController before SetFloorLight reads its floorLightsArray. The returned array
    /// holds the two parent objects, not the new instances.
    /// </summary>
    public GameObject[] SetLights(StageController stageController, int itemLevel)
    {
        this.stageController = stageController;

        SetFloorLight();

        return new GameObject[] { floorLightsPs1, floorLightsPs2 };
    }

    void SetFloorLight()
    {
        int lightItemLevel = StickUpgradeManager.Instance.GetItemUpgradeLevel(StickUpgradeType.Light);
        this.UpgradeItem(stageController.floorLightsArray, floorLightsPs1.transform, lightItemLevel);
        this.UpgradeItem(stageController.floorLightsArray, floorLightsPs2.transform, lightItemLevel);
    }

    GameObject ReplaceItem(GameObject newItemPrefab, Transform parent, int itemLevel)
    {
        foreach (Transform child in parent)
        {
            GameObject.Destroy(child.gameObject);
        }

        return GameObject.Instantiate(newItemPrefab, parent);
    }

    GameObject GetItemPrefab(GameObject[] prefabsArray, int itemLevel)
    {
        int itemIndex = itemLevel - 1;
        if (itemIndex >= prefabsArray.Length)
        {
            itemIndex = prefabsArray.Length - 1;
        }
        else if (itemIndex < 0)
        {
            // Level 0 or below returns null, which makes UpgradeItem skip the replacement. Levels
            // past the end of the array still clamp to the last prefab.
            return null;
        }
        return prefabsArray[itemIndex];
    }

    GameObject UpgradeItem(GameObject[] prefabsArray, Transform parent, int itemLevel)
    {
        GameObject prefab = GetItemPrefab(prefabsArray, itemLevel);
        if (prefab != null)
        {
            return ReplaceItem(prefab, parent, itemLevel);
        }
        return null;
    }
}
