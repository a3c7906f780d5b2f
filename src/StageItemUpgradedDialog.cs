/*
 * Shows a popped-up reward card while the game is paused, taking an optional sprite or prefab, a
 * title, a description and a button text from its context, and runs the context's callback when
 * the button is pressed. Show pauses time, and Close resumes it. A flag keeps OnDestroy from
 * resuming again after Close while still covering destruction without Close.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StageItemUpgradedDialogContext:DialogContext
{
    public GameObject imagePrefab;
    public Sprite imageSprite;

    public Action onButtonClick;
    public float Scale = 1f;
    public String title;
    public String name;

    public String buttonName;

    /// <summary>
    /// This form leaves buttonName null, so the button keeps its prefab text, and Scale at 1.
    /// </summary>
    public StageItemUpgradedDialogContext(GameObject prefab, Sprite image, String title, String name, Action onButtonClick, string from=null):base(from)
    {
        this.imagePrefab = prefab;
        this.imageSprite = image;
        this.title = title;
        this.name = name;
        this.onButtonClick = onButtonClick;
    }
    /// <summary>
    /// imageScale multiplies the sprite's native size in Setup.
    /// </summary>
    public StageItemUpgradedDialogContext(GameObject prefab, Sprite image, String title, String name, String buttonName, Action onButtonClick, float imageScale, string from = null) : base(from)
    {
        this.imagePrefab = prefab;
        this.imageSprite = image;
        this.buttonName = buttonName;
        this.Scale = imageScale;
        this.title = title;
        this.name = name;
        this.onButtonClick = onButtonClick;
    }
}
public class StageItemUpgradedDialog : Dialog<StageItemUpgradedDialogContext>
{
    [SerializeField]
    public Transform dialogContainer;

    [SerializeField]
    public GameObject center;

    [SerializeField]
    public Image image;

    [SerializeField]
    public Text titleText;

    [SerializeField]
    public Text descText;

    [SerializeField]
    public Text buttonText;

    Sequence tweener;

    bool resumeGameOnDestroy = true;
    
    public StageItemUpgradedDialog()
    {
    }

    public override void Show()
    {
        base.Show();

        // Pop up animation.
        DialogAnim();
        // Setup content.
        Setup();

        // Stop.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Stops the pop-up tween, resumes time and marks that OnDestroy need not resume it again.
    /// </summary>
    public override void Close()
    {
        tweener.Kill();
        tweener = null;

        // Resume.
        Time.timeScale = 1;
        this.resumeGameOnDestroy = false;
        base.Close();
    }

    /// <summary>
    /// Covers destruction without Close, so the game is not left paused.
    /// </summary>
    void OnDestroy()
    {
        if (this.resumeGameOnDestroy)
        {
            Time.timeScale = 1;
        }
    }

    void DialogAnim()
    {
        dialogContainer.localScale = Vector3.forward;
        tweener = DOTween.Sequence();
        tweener.Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
        tweener.SetUpdate(true);
    }

    void Setup()
    {
        // Native size is applied first, then Scale: a 100 by 80 sprite with Scale 2 ends at 200 by
        // 160.
        if (dialogContext.imageSprite != null)
        {
            image.sprite = dialogContext.imageSprite;
            image.SetNativeSize();
            if (dialogContext.Scale != 1f)
            {
                RectTransform rectTransform = image.GetComponent<RectTransform>();
                rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x * dialogContext.Scale,
                    rectTransform.sizeDelta.y * dialogContext.Scale);
            }
            image.gameObject.SetActive(true);
        }
        else
        {
            image.gameObject.SetActive(false);
        }

        if (dialogContext.imagePrefab != null)
        {
            fixPrefab();
        }

        // Null texts leave whatever the prefab already shows.
        if (dialogContext.title != null)
        {
            titleText.text = dialogContext.title;
        }

        if (dialogContext.name != null)
        {
            descText.text = dialogContext.name;
        }

        if (dialogContext.buttonName != null)
        {
            buttonText.text = dialogContext.buttonName;
        }
    }

    /// <summary>
    /// Puts the prefab under center at 100 times its local scale and lifts its sprites to this
    /// dialog's canvas sorting order.
    /// </summary>
    void fixPrefab()
    {
        var upgradeItem = Instantiate(dialogContext.imagePrefab, center.transform);
        //  pos ui to world
        Vector3 scale = upgradeItem.transform.localScale;
        scale.x *= 100;
        scale.y *= 100;
        scale.z *= 100;
        upgradeItem.transform.localScale = scale;
        //  order
        var order = GetComponent<Canvas>().sortingOrder;
        // order is the sorting order of the Canvas on this same object. The root renderer gets it,
        // and each direct child with a renderer gets the next number starting from that same
        // value: with order 10, the root and the first child both get 10, and the next child gets
        // 11.
        var sprite = upgradeItem.GetComponent<SpriteRenderer>();
        if(sprite != null)
        {
            sprite.sortingOrder = order;
        }
        foreach(Transform transform in upgradeItem.transform)
        {
            var spriteRenderer = transform.GetComponent<SpriteRenderer>();
            if(spriteRenderer != null)
            {
                spriteRenderer.sortingOrder = order;
                order++;
            }
        }
    }

    /// <summary>
    /// The callback runs before Close, so anything it does, such as navigation, happens while this
    /// dialog is still open.
    /// </summary>
    public void OnButtonClicked()
    {
        if (dialogContext.onButtonClick != null)
        {
            dialogContext.onButtonClick();
        }
        Close();
    }
}
