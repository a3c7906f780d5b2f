using UnityEngine;

public class TargetStar : MonoBehaviour
{
    private GameObject effectGameObject;

    // the star's look is now this effect (StarsManager hides the plain "Star" child)
    public void SetEffectGameObject(GameObject effect)
    {
        effectGameObject = effect;
        effectGameObject.SetActive(true);
    }
}
