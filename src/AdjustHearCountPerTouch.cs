using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The text is set once in Start, so "+3" for 3 and "+2.5" for 2.5.
/// </summary>
[RequireComponent(typeof(UnityEngine.UI.Text))]
public class AdjustHearCountPerTouch : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        //手动设置显示
        GetComponent<Text>().text = string.Format("+{0:0.#}", StickUpgradeManager.Instance.GetHeartCountPerTap());
    }
}
