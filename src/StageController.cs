using UnityEngine;

public class StageController : MonoBehaviour
{
    [SerializeField]
    public GameObject[] floorLightsArray;

    public GameObject GetItemPrefabByType(StickUpgradeType type, int level)
    {
        return Resources.Load<GameObject>(string.Format("Prefabs/Stage/{0}_{1}", type, level));
    }
}
