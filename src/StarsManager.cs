/*
 * Swaps the star effect shown on a target star object. SetupStarEffect hides the child named Star
 * and destroys any earlier StarEffect_ children. It then gets a new instance parented under the
 * target from GetStarEffectPrefab and hands it to the target's TargetStar component.
 */
using UnityEngine;

public class StarsManager
{

    public static StarsManager instance = null;
    public static StarType currentStarType;
    public StarsManager()
    {
    }

    public static StarsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StarsManager();
            }

            return instance;
        }
    }

    //动态生成需要的StarEffect_XX
    public void SetupStarEffect(GameObject starTargetObj, StarType starType)
    {
        foreach (Transform each in starTargetObj.transform)
        {
            if(each == null)
            {
                continue;
            }
            if (each.name.Equals("Star"))
            {
                each.gameObject.SetActive(false);
            }

            if (each.name.StartsWith("StarEffect_"))
            {
                // Object.Destroy takes effect at the end of the frame, so the removed children are
                // still in the hierarchy while this loop runs.
                Object.Destroy(each.gameObject);
            }
        }

        GameObject starEffectObj = GetStarEffectPrefab(starType, starTargetObj.transform);
        // Default and unlisted star types produce no effect object, so the Star child stays hidden
        // and TargetStar is not called.
        if (starEffectObj)
        {
            TargetStar targetStar = starTargetObj.GetComponent<TargetStar>();
            targetStar.SetEffectGameObject(starEffectObj);
        }
    }

    public GameObject GetStarEffectPrefab(StarType starType, Transform transform)
    {
        GameObject starEffectPrefab = null;

        switch (starType)
        {
            default:
            case StarType.Default:
                break;
            case StarType.Halo:
                // Halo is the only type with a prefab, loaded by path from a Resources folder.
                starEffectPrefab = Resources.Load<GameObject>("Prefabs/StarEffect/StarEffect_Halo");
                break;
        }

        if (starEffectPrefab != null)
        {
            GameObject starEffectObj = Object.Instantiate(starEffectPrefab, transform);
            return starEffectObj;
        }
        return null;
    }
}
