/*
 * Builds and runs a shop dialog where the player picks and buys balls, ink colors and scene themes
 * with coins. Show fills the scroll grid with ball items, then blank padding items, then
 * ink-bottle items, and refreshes each real item's pay button. After a short delay it places the
 * floating section titles and freezes game time, and it wires the theme buttons. Item clicks go
 * through OnBottleSelected, which selects the item and marks it as the one selected item of its
 * kind, or OnVideoButtonClick, which pays and then selects. Both item purchases and theme
 * purchases open the coin shop when coins run short.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InkBottlesShopDialog : Dialog
{
    [SerializeField]
    protected Transform scrollContent;
    [SerializeField]
    protected BottleShopItem shopItemPrefab;
    [SerializeField]
    protected BottleShopItem blankItemPrefab;
    [SerializeField]
    protected RectTransform ballTitleRectTransform;
    [SerializeField]
    protected RectTransform ThemeContainerRectTransform;
    [SerializeField]
    protected RectTransform colorTitleRectTransform;
    [SerializeField]
    protected ScrollRect scrollRect;
    [SerializeField]
    protected GridLayoutGroup gridLayoutGroup;

    [SerializeField]
    private Button classicThemeSelectButton;
    [SerializeField]
    private Button classicThemeSelectedButton;
    [SerializeField]
    private Button skyThemeSelectButton;
    [SerializeField]
    private Button skyThemeCostButton;
    [SerializeField]
    private Button skyThemeSelectedButton;
    [SerializeField]
    private Button candyThemeSelectButton;
    [SerializeField]
    private Button candyThemeCostButton;
    [SerializeField]
    private Button candyThemeSelectedButton;

    /// <summary>
    /// Every item created in the grid, in order: balls, blanks, then ink bottles. The selection
    /// handlers scan this list to move the selected mark.
    /// </summary>
    private List<BottleShopItem> items;
    /// <summary>
    /// The item whose pay button was clicked last.
    /// </summary>
    private BottleShopItem clickedAdShopItem;
    private bool isRewarded;
    /// <summary>
    /// Set by LoadShopItems and used by UpdateTitlePos to push the color title below all rows of
    /// the ball section.
    /// </summary>
    private float colorTitleTopMargin;

    public override void Show()
    {
        base.Show();
        LoadShopItems();
        UpdateAdsButtonStates();

        // Title placement and the time freeze run together in a callback 0.01 seconds later, not
        // at once inside Show.
        Timer.Schedule(0.01f, () => { UpdateTitlePos(); Time.timeScale = 0; }, this);

        SetThemeUI();
    }

    private void OnDestroy()
    {
        // Show froze time, so destroying the dialog has to put the time scale back to 1.
        scrollRect.onValueChanged.RemoveAllListeners();
        Time.timeScale = 1;
    }

    public override void Close()
    {
        base.Close();
        SoundHelper.Button();
    }

    private SceneSkinType mCurSelectedSkinType;

    /// <summary>
    /// Passes each theme whether it is the current skin, so at most one row gets true.
    /// </summary>
    void UpdateThemeInfo()
    {
        UpdateClassicThemeInfo(SceneSkinManager.Instance.CurrentSkinType == SceneSkinType.Default);
        UpdateSkyThemeInfo(SceneSkinManager.Instance.CurrentSkinType == SceneSkinType.Sky);
        UpdateCandyThemeInfo(SceneSkinManager.Instance.CurrentSkinType == SceneSkinType.Candy);
    }

    void UpdateClassicThemeInfo(bool isSelected)
    {
        classicThemeSelectedButton.gameObject.SetActive(isSelected);
        classicThemeSelectButton.gameObject.SetActive(!isSelected);
    }

    /// <summary>
    /// An unpaid theme shows only its cost button, whatever the selection; a paid theme shows
    /// either its selected button or its select button.
    /// </summary>
    void UpdateSkyThemeInfo(bool isSelected)
    {
        if (SceneSkinManager.Instance.IsPaidForSkin(SceneSkinType.Sky))
        {
            skyThemeSelectedButton.gameObject.SetActive(isSelected);
            skyThemeSelectButton.gameObject.SetActive(!isSelected);
            skyThemeCostButton.gameObject.SetActive(false);
        }
        else
        {
            skyThemeSelectedButton.gameObject.SetActive(false);
            skyThemeSelectButton.gameObject.SetActive(false);
            skyThemeCostButton.gameObject.SetActive(true);
        }
    }

    void UpdateCandyThemeInfo(bool isSelected)
    {
        if (SceneSkinManager.Instance.IsPaidForSkin(SceneSkinType.Candy))
        {
            candyThemeSelectedButton.gameObject.SetActive(isSelected);
            candyThemeSelectButton.gameObject.SetActive(!isSelected);
            candyThemeCostButton.gameObject.SetActive(false);
        }
        else
        {
            candyThemeSelectedButton.gameObject.SetActive(false);
            candyThemeSelectButton.gameObject.SetActive(false);
            candyThemeCostButton.gameObject.SetActive(true);
        }
    }
    private void LoadShopItems()
    {
        // The list is rebuilt on each load and holds items of all three kinds.
        items = new List<BottleShopItem>();
        List<BallInfo> balls = BallManager.Instance.GetBallInfos();
        foreach (BallInfo info in balls)
        {
            BottleShopItem shopItem = GameObject.Instantiate(shopItemPrefab, scrollContent);
            shopItem.transform.SetParent(scrollContent);
            shopItem.SetBottleInfo(info);
            shopItem.OnBottleSelected = OnBottleSelected;
            shopItem.OnVideoButtonClick = OnVideoButtonClick;
            items.Add(shopItem);
        }

        // Pads the ball section so its item count is even. With 4 balls, 2 blanks make 6 items;
        // with 5 balls, 3 blanks make 8. The ink bottles then begin on a fresh pair.
        int blankNum = 2;
        if (items.Count % 2 != 0)
        {
            blankNum = 3;
        }
        for (int i = 0; i < blankNum; i++)
        {
            BottleShopItem shopItem = GameObject.Instantiate(blankItemPrefab, scrollContent);
            shopItem.SetBottleInfo(new PropItem { IsPaid = false, CostCoin = 0, Type = PropItemType.Blank });
            items.Add(shopItem);
        }

        // Height of all ball-section pairs but one, using integer division. For example, 6 items
        // with a cell height of 200 and spacing of 20 give (3 - 1) * 220 = 440.
        colorTitleTopMargin = ((items.Count / 2) - 1) * (gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y);

        List<InkBottleInfo> bottleInfos = InkColorManager.Instance.GetBottleInfos();
        foreach (InkBottleInfo bottleInfo in bottleInfos)
        {
            BottleShopItem shopItem = GameObject.Instantiate(shopItemPrefab, scrollContent);
            shopItem.SetBottleInfo(bottleInfo);
            shopItem.OnBottleSelected = OnBottleSelected;
            shopItem.OnVideoButtonClick = OnVideoButtonClick;
            items.Add(shopItem);
        }
    }

    /// <summary>
    /// Re-places the titles on every scroll change so they move with the content.
    /// </summary>
    public void OnValueChanged(Vector2 value)
    {
        UpdateTitlePos();
    }
    /// <summary>
    /// Each title is set from the content's anchored y minus a fixed offset, so it scrolls with the
    /// grid. For example, with content y 100, a color title height of 60 and a margin of 440, the
    /// color title lands at 100 - 60 - 1260 - 440 = -1660.
    /// </summary>
    void UpdateTitlePos()
    {
        float scrollViewPosY = scrollRect.content.anchoredPosition.y;

        float labelY = scrollViewPosY - ThemeContainerRectTransform.rect.height / 2 - 12;
        ThemeContainerRectTransform.anchoredPosition = new Vector2(0, labelY);

        labelY = scrollViewPosY - ballTitleRectTransform.rect.height / 2 - 800;
        ballTitleRectTransform.anchoredPosition = new Vector2(0, labelY);

        labelY = scrollViewPosY - colorTitleRectTransform.rect.height - 380 - 880 - colorTitleTopMargin;
        colorTitleRectTransform.anchoredPosition = new Vector2(0, labelY);
    }

    /// <summary>
    /// Items with no info are ignored. Info that is neither an ink bottle nor a ball, such as a
    /// blank, matches neither branch and does nothing.
    /// </summary>
    private void OnBottleSelected(BottleShopItem shopItem)
    {
        if (shopItem.PropItemInfo == null)
        {
            return;
        }

        if (shopItem.PropItemInfo is InkBottleInfo)
        {
            InkColorManager.Instance.SelectColor(shopItem.GetColorType());

            // Only ink-bottle items change their selected state; ball items keep theirs.
            foreach (BottleShopItem item in items)
            {
                if (item.PropItemInfo is InkBottleInfo)
                {
                    item.SetSelected(((InkBottleInfo)item.PropItemInfo).ColorType == shopItem.GetColorType());
                }
            }

            PlatformUtils.ReportRealTimeEvent("ink_bottles_shop", "selected_color", BottleShopItem.GetBottleSpriteName(shopItem.GetColorType()));
        }
        else if (shopItem.PropItemInfo is BallInfo) {
            BallManager.Instance.SelectBall(shopItem.GetBallType(), false);

            foreach (BottleShopItem item in items)
            {
                if (item.PropItemInfo is BallInfo)
                {
                    item.SetSelected(((BallInfo)item.PropItemInfo).Type == shopItem.GetBallType());
                }
            }

            PlatformUtils.ReportRealTimeEvent("ink_bottles_shop", "selected_ball", BallManager.Instance.GetBallSprite(shopItem.GetBallType()).name);        
        }
    }

    /// <summary>
    /// If the coins cover CostCoin (an exact match is enough), the coins are deducted, the item is
    /// marked paid, and the purchase is recorded with the color or ball manager. The item is then
    /// selected through OnBottleSelected. Otherwise the coin shop opens.
    /// </summary>
    private void OnVideoButtonClick(BottleShopItem shopItem)
    {
        clickedAdShopItem = shopItem;

        if (GameRecord.CoinsVolume >= shopItem.PropItemInfo.CostCoin)
        {
            GameRecord.CostCoins(shopItem.PropItemInfo.CostCoin);
            clickedAdShopItem.OnPaid();
            if (shopItem.PropItemInfo is InkBottleInfo)
            {
                InkColorManager.Instance.PaidForColor(clickedAdShopItem.GetColorType());
            }
            else if (shopItem.PropItemInfo is BallInfo)
            {
                BallManager.Instance.PaidForBall(clickedAdShopItem.GetBallType());
            }

            OnBottleSelected(clickedAdShopItem);
        }
        else
        {
            ShopDialog.ShowDialog(true);
        }
    }

    private void UpdateAdsButtonStates()
    {
        // Blank items have no pay button to refresh.
        foreach (BottleShopItem item in items)
        {
            if (item.IsBlankItem())
            {
                continue;
            }

            item.UpdateVideoButton();
        }
    }

    private void SetThemeUI()
    {
        UpdateThemeInfo();
        classicThemeSelectButton.onClick.AddListener(OnThemeClassicSelect);
        skyThemeSelectButton.onClick.AddListener(OnThemeSkySelect);
        candyThemeSelectButton.onClick.AddListener(OnThemeCandySelect);

        skyThemeCostButton.onClick.AddListener(OnBuySkyTheme);
        candyThemeCostButton.onClick.AddListener(OnBuyCandyTheme);
    }

    private void OnThemeClassicSelect()
    {
        SceneSkinManager.Instance.SelectSkin(SceneSkinType.Default, false);
        UpdateThemeInfo();
    }

    private void OnThemeSkySelect()
    {
        SceneSkinManager.Instance.SelectSkin(SceneSkinType.Sky, false);
        UpdateThemeInfo();
    }

    private void OnThemeCandySelect()
    {
        SceneSkinManager.Instance.SelectSkin(SceneSkinType.Candy, false);
        UpdateThemeInfo();
    }

    private void OnBuySkyTheme() {
        OnBuyTheme(SceneSkinType.Sky);
    }

    private void OnBuyCandyTheme() {
        OnBuyTheme(SceneSkinType.Candy);
    }

    /// <summary>
    /// Every theme costs a flat 2000 coins. A purchase both selects the theme and records it as
    /// paid. The rows are then refreshed from skinType rather than read back from the skin manager.
    /// For example, buying Sky with 2500 coins leaves 500, Sky shows as selected, and Classic and
    /// Candy show their select or cost buttons.
    /// </summary>
    private void OnBuyTheme(SceneSkinType skinType)
    {
        int cost = 2000;
        if (GameRecord.CoinsVolume >= cost)
        {
            GameRecord.CostCoins(cost);
            SceneSkinManager.Instance.SelectSkin(skinType, false);
            SceneSkinManager.Instance.PaidForSkin(skinType);
            UpdateClassicThemeInfo(skinType == SceneSkinType.Default);
            UpdateSkyThemeInfo(skinType == SceneSkinType.Sky);
            UpdateCandyThemeInfo(skinType == SceneSkinType.Candy);
        }
        else
        {
            ShopDialog.ShowDialog(true);
        }
    }
}
