/*
 * Turns a stage's spotlight objects on or off and configures them for an item level, then swaps in
 * floor light prefabs for the Light upgrade level. SetLights must run first, because it stores the
 * StageController whose floorLightsArray SetFloorLight reads. Floor lights are replaced by
 * destroying the children of floorLightsPs1 and floorLightsPs2 and instantiating the prefab chosen
 * for the level.
 */
using UnityEngine;

public class StageLightsFrameController : MonoBehaviour
{
    [SerializeField]
    public GameObject[] lightsArray = null;
    [SerializeField]
    public GameObject floorLightsPs1 = null;
    [SerializeField]
    public GameObject floorLightsPs2 = null;
    [SerializeField]
    public StageController stageController = null;

    /// <summary>
    /// lightsArray needs at least three entries, because indexes 1 and 2 are toggled directly. The
    /// second and third entries are active only from level 2, and colors are applied only from
    /// level 3.
    /// </summary>
    public void SetLights(StageController stageController, int itemLevel)
    {
        this.stageController = stageController;

        if(itemLevel >= 2)
        {
            lightsArray[1].SetActive(true);
            lightsArray[2].SetActive(true);
        }
        else
        {
            lightsArray[1].SetActive(false);
            lightsArray[2].SetActive(false);
        }
        

        // index is one-based, so case 1 configures lightsArray[0]. Entries past the third match no
        // case and get no SetLight call.
        int index = 1;
        foreach (GameObject lights in lightsArray)
        {
            SpotLight spotLight = lights.GetComponent<SpotLight>();
            Color color = new Color();
            switch (index)
            {
                case 1:
                    spotLight.SetLight(itemLevel, 0, 0);
                    if(itemLevel >= 3)
                    {
                        ColorUtility.TryParseHtmlString("#FEFFB7", out color);
                        spotLight.SetColor(itemLevel, color, 1f, 3, 3);
                    }
                    break;
                case 2:
                    if (itemLevel >= 2)
                    {
                        spotLight.SetLight(itemLevel, -16, 16);
                        if (itemLevel >= 3)
                        {
                            ColorUtility.TryParseHtmlString("#FFBCAA", out color);
                            spotLight.SetColor(itemLevel, color, 0.6f, 1, 3);
                        }
                    }
                    break;
                case 3:
                    if (itemLevel >= 2)
                    {
                        spotLight.SetLight(itemLevel, 16, -16);
                        if (itemLevel >= 3)
                        {
                            ColorUtility.TryParseHtmlString("#6EF6FF", out color);
                            spotLight.SetColor(itemLevel, color, 0.6f, 1, 3);
                        }
                    }
                    break;
            }
            ++index;
        }

        SetFloorLight();
    }

    void SetFloorLight()
    {
        // The floor level comes from the Light upgrade in StickUpgradeManager, not from the
        // itemLevel passed to SetLights.
        int lightItemLevel = StickUpgradeManager.Instance.GetItemUpgradeLevel(StickUpgradeType.Light);
        this.UpgradeItem(stageController.floorLightsArray, floorLightsPs1.transform, lightItemLevel);
        this.UpgradeItem(stageController.floorLightsArray, floorLightsPs2.transform, lightItemLevel);
    }

    GameObject ReplaceItem(GameObject newItemPrefab, Transform parent, int itemLevel)
    {
        // Unity defers Destroy to the end of the frame, so the old children still exist next to
        // the new instance until then.
        foreach (Transform child in parent)
        {
            GameObject.Destroy(child.gameObject);
        }

        return GameObject.Instantiate(newItemPrefab, parent);
    }

    /// <summary>
    /// Maps a level to index level - 1, clamped into the array. Level 0 or below gives index 0, and
    /// level 5 with three prefabs gives index 2.
    /// </summary>
    GameObject GetItemPrefab(GameObject[] prefabsArray, int itemLevel)
    {
        int itemIndex = itemLevel - 1;
        if (itemIndex >= prefabsArray.Length)
        {
            itemIndex = prefabsArray.Length - 1;
        }
        else if (itemIndex < 0)
        {
            itemIndex = 0;
        }
        return prefabsArray[itemIndex];
    }

    /// <summary>
    /// A null prefab entry skips the replacement, so the existing children stay, and the method
    /// returns null.
    /// </summary>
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
