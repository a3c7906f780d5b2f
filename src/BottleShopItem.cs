/*
 * Shows one shop cell for either an ink bottle or a ball, depending on whether its PropItem is a
 * BallInfo. SetBottleInfo has to run first, because every other member reads PropItemInfo. Clicks
 * go out through the two Action fields, so the owning list decides what selecting or paying does
 * and then calls SetSelected or OnPaid back. UpdateVideoButton shows the cost button only for
 * unpaid items, and the select button only for paid items that are not the current choice.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BottleShopItem : MonoBehaviour
{
    [SerializeField]
    private Image iconImage;
    [SerializeField]
    private Button selectButton;
    [SerializeField]
    private GameObject selectedMark;
    [SerializeField]
    private Button costButton;
    [SerializeField]
    private Text costText;

    public Action<BottleShopItem> OnBottleSelected;
    public Action<BottleShopItem> OnVideoButtonClick;

    public PropItem PropItemInfo { get; private set; }

    public static string GetBottleSpriteName(InkColorType colorType)
    {
        // The sprite file name is the prefix followed by the color's enum name in lower case.
        return "ic_ink_bottle_" + colorType.ToString().ToLower();
    }

    public static Sprite GetBottleSprite(InkColorType colorType)
    {
        return Resources.Load<Sprite>("Images/" + GetBottleSpriteName(colorType));
    }

    public void SetBottleInfo(PropItem info)
    {
        PropItemInfo = info;
        // A blank cell keeps its prefab look and gets no click listeners.
        if (IsBlankItem())
        {
            return;
        }
        if (info is BallInfo)
        {
            iconImage.sprite = BallManager.Instance.GetBallSprite(GetBallType());
            // The mark starts on whichever item matches the ball or ink color already chosen in
            // its manager.
            SetSelected(GetBallType() == BallManager.Instance.CurrentBallType);
        }
        else
        {
            iconImage.sprite = GetBottleSprite(GetColorType());
            SetSelected(GetColorType() == InkColorManager.Instance.CurrentColorType);
        }
        costText.text = info.CostCoin.ToString();
        selectButton.onClick.AddListener(OnSelectButtonClick);
        costButton.onClick.AddListener(OnCostButtonClick);
    }

    public void OnSelectButtonClick()
    {
        if (OnBottleSelected != null)
        {
            OnBottleSelected(this);
        }
    }

    public void OnCostButtonClick()
    {
        if (OnVideoButtonClick != null)
        {
            OnVideoButtonClick(this);
        }
    }

    public InkColorType GetColorType()
    {
        // The cast throws InvalidCastException when the item is a BallInfo, so call this only for
        // ink bottles; GetBallType has the same rule the other way round.
        return ((InkBottleInfo)PropItemInfo).ColorType;
    }

    public BallType GetBallType()
    {
        return ((BallInfo)PropItemInfo).Type;
    }

    public bool IsBlankItem()
    {
        return PropItemInfo.GetPropItemType() == PropItemType.Blank;
    }

    public void SetSelected(bool isSelected)
    {
        selectedMark.SetActive(isSelected);
        // The select button appears only for an item that is paid and not the current choice.
        selectButton.gameObject.SetActive(PropItemInfo.IsPaid && !isSelected);
    }

    public void OnPaid()
    {
        // Marks the purchase on the item itself before the buttons are refreshed.
        PropItemInfo.SetPaid(true);
        UpdateVideoButton();
    }

    // 没买的显示价格按钮，买过的显示选择按钮
    public void UpdateVideoButton()
    {
        costButton.gameObject.SetActive(!PropItemInfo.IsPaid);
        // Reads the selected mark's own state, so SetSelected must have run first for this to be
        // right.
        selectButton.gameObject.SetActive(PropItemInfo.IsPaid && !selectedMark.activeSelf);
    }
}
