/*
 * Makes the obstacles under the scene object named "Level" follow the skin colours, once, when
 * this component starts. It walks that object's hierarchy depth first and attaches a
 * SceneSkinColorObserver to each eligible sprite. A child is eligible if its sprite is one of six
 * basic shape sprites, or if it carries a Shapes2D.Shape, whose fill is first set to white. Whole
 * subtrees tagged Player, Finish, HiddenDanger or Danger are left alone.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// 游戏场景皮肤
/// </summary>
public class GameSceneSkin : MonoBehaviour
{
    void Start()
    {
        ApplyGameSceneColor();
    }

    /// <summary>
    /// 应用关卡场景颜色
    /// </summary>
    private void ApplyGameSceneColor()
    {
        // 获取 Scene/Level 上挂载的所有颜色脚本，统一管理应用颜色逻辑, level in Level
        GameObject level = GameObject.Find("Level");
        // If no object named "Level" exists, nothing is coloured.
        if (null != level)
        {
            //遍历 部分component，赋值正确的颜色
            SetChildrenColorObserver(level.transform);
        }
    }

    /// <summary>
    /// 设置 子物体颜色
    /// </summary>
    /// <param name="parent"></param>
    private void SetChildrenColorObserver(Transform parent)
    {
        foreach (Transform child in parent)
        {
            // This check runs before the recursive call, so a tagged child's entire subtree is
            // skipped, not just the child.
            if (child.gameObject.CompareTag("Player")
                || child.gameObject.CompareTag("Finish")
                || child.gameObject.CompareTag("HiddenDanger")
                || child.gameObject.CompareTag("Danger"))
                continue;
            //验证子物体中有没有，需要赋值颜色的物体，并挂上 SceneSkinColorObserver
            SetChildrenColorObserver(child);
            // Descendants were already visited by the recursive call above, so the checks below
            // decide only whether this child itself gets an observer.
            SpriteRenderer spriteRenderer = child.gameObject.GetComponent<SpriteRenderer>();
            if (spriteRenderer == null || spriteRenderer.sprite == null)//根节点
                continue;
            // Objects with Bounce keep their own colour, though their children were still
            // processed.
            if (child.gameObject.GetComponent<Bounce>() != null)
                continue;
            if (spriteRenderer.sprite.name == "Circle"
                || spriteRenderer.sprite.name == "Diamond"
                || spriteRenderer.sprite.name == "Hexagon"
                || spriteRenderer.sprite.name == "Polygon"
                || spriteRenderer.sprite.name == "Square"
                || spriteRenderer.sprite.name == "Triangle")
            {
                AddColorObserver(child.gameObject);
                continue;
            }
            //其他情况是 Shape
            Shapes2D.Shape shape = child.gameObject.GetComponent<Shapes2D.Shape>();
            if (shape == null)
                continue;
            // The observer then writes the skin colour to the SpriteRenderer, not to the shape
            // fill.
            shape.settings.fillColor = Color.white;
            AddColorObserver(child.gameObject);
        }
    }

    /// <summary>
    /// 挂载 颜色观察脚本
    /// </summary>
    /// <param name="child"></param>
    private void AddColorObserver(GameObject child)
    {
        //根据组件挂载静态颜色还是动态颜色
        SceneSkinColorType colorType = SceneSkinColorType.StaticObstacle;
        Rigidbody2D rg = child.GetComponent<Rigidbody2D>();
        // Kinematic and static bodies, and objects without a Rigidbody2D, count as static
        // obstacles.
        if (rg != null && rg.bodyType == RigidbodyType2D.Dynamic)
            colorType = SceneSkinColorType.DynamicObstacle;
        SceneSkinColorObserver colorObserver = child.AddComponent<SceneSkinColorObserver>();
        // The observer's Start runs after this frame's setup, so ApplyColor sees the type assigned
        // here.
        colorObserver.ColorType = colorType;
    }
}
