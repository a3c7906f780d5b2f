using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 皮肤颜色观察器
/// </summary>
public class SceneSkinColorObserver : MonoBehaviour
{
    /// <summary>
    /// 皮肤颜色类型，需要从外部赋值
    /// </summary>
    private SceneSkinColorType colorType;
    /// <summary>
    /// Must be set right after AddComponent, before Start reads it for the first color.
    /// </summary>
    public SceneSkinColorType ColorType { get { return colorType; } set { colorType = value; } }
    private SpriteRenderer spriteRenderer; //需要设置SpriteRenderer组件
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = this.GetComponent<SpriteRenderer>();
        ApplyColor();
        //为皮肤颜色注册监听事件
        SceneSkinManager.Instance.OnSkinColorChanged += ApplyColor;
    }
    /// <summary>
    /// Unsubscribing stops the manager from calling ApplyColor on destroyed observers.
    /// </summary>
    private void OnDestroy()
    {
        //取消皮肤颜色监听事件
        SceneSkinManager.Instance.OnSkinColorChanged -= ApplyColor;
    }

    /// <summary>
    /// 更新组件色值
    /// </summary>
    private void ApplyColor()
    {
        if (spriteRenderer != null)
        {
            spriteRenderer.color = SceneSkinManager.Instance.GetColorByType(ColorType);
        }
    }
}
