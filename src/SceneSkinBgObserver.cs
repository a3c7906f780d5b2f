/*
 * Keeps this object's SpriteRenderer showing the current skin's colour background. It applies the
 * background once in Start and again on every OnSkinBgChanged event from SceneSkinManager. For the
 * Sky and Candy skins it also shows a "Background" prefab child sized to fit the screen. For the
 * Default skin it hides a nested Background clone instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneSkinBgObserver : MonoBehaviour
{
    private SpriteRenderer spriteRenderer; //需要设置SpriteRenderer组件

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = this.GetComponent<SpriteRenderer>();
        ApplyBg();
        //注册皮肤背景监听事件
        SceneSkinManager.Instance.OnSkinBgChanged += ApplyBg;
    }

    /// <summary>
    /// Unsubscribes so the manager no longer calls into a destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        //取消皮肤背景监听事件
        SceneSkinManager.Instance.OnSkinBgChanged -= ApplyBg;
    }
    private void ApplyBg()
    {
        // Without a SpriteRenderer, nothing is applied, not even the extra prefab.
        if (spriteRenderer != null)
        {
            float aspectRatioCam = 9.0f / 16.0f; //摄像机长宽比

            //创建背景图片大小，1:1等比缩放
            float screenWidth = Screen.width;
            float screenHeight = Screen.height;
            float screenRatio = screenWidth / screenHeight;
            spriteRenderer.sprite = SceneSkinManager.Instance.CurrentColorBgSprite;

            if (SceneSkinManager.Instance.CurrentSkinType == SceneSkinType.Sky ||
              SceneSkinManager.Instance.CurrentSkinType == SceneSkinType.Candy)
            {
                GameObject obj = Resources.Load<GameObject>("Prefabs/Background");
                // Reusing the existing clone keeps repeated skin changes from stacking duplicate
                // backgrounds. Instantiate names the copy "Background(Clone)".
                Transform oldBg = gameObject.transform.Find("Background(Clone)");
                GameObject bgObj = oldBg != null ? oldBg.gameObject : Instantiate(obj, gameObject.transform);
                bgObj.SetActive(true);
                SpriteRenderer spriteBg = bgObj.GetComponent<SpriteRenderer>();
                spriteBg.sortingOrder = 10; // 渲染层级，大于0
                spriteBg.drawMode = SpriteDrawMode.Sliced;
                // bzoom never exceeds 1. For example, a 1080x2400 screen gives a ratio of 0.45, so
                // bzoom = 0.45 / 0.5625 = 0.8. A 1536x2048 screen gives 0.75, so bzoom = 0.5625 /
                // 0.75 = 0.75.
                float bzoom;
                if (aspectRatioCam < screenRatio)
                {
                    // 给宽度
                    bzoom = aspectRatioCam / screenRatio;
                }
                else
                {
                    //给高度
                    bzoom = screenRatio / aspectRatioCam;
                }
                // 10.8 by 19.2 matches the 9:16 reference. The Sliced draw mode set above is what
                // lets size take effect.
                spriteBg.size = new Vector2(bzoom * 10.8f, bzoom * 19.2f);
                spriteBg.sprite = SceneSkinManager.Instance.CurrentBgSprite;
            }
            else if (SceneSkinManager.Instance.CurrentSkinType == SceneSkinType.Default)
            {
                // GameObject.Find returns only active objects, so an already hidden background
                // yields null and is skipped.
                GameObject backgroundSky = GameObject.Find("Background(Clone)/Background(Clone)");
                if(backgroundSky)
                {
                    backgroundSky.SetActive(false);
                }
            }
        }
    }
}
