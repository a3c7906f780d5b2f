/*
 * Binds one ShopItemInfo to a shop row. SetShopListInfo fills the ink text, shows the button that
 * matches the item type and hooks it to OnButtonClicked, which forwards the stored info to
 * whatever callback RegisterClickListener set. The callback is read at click time, so it can be
 * registered before or after binding, and Dispose clears it so later clicks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class ShopItem : MonoBehaviour
{
    [SerializeField]
    public Text inkText;
    [SerializeField]
    public Text priceText;
    [SerializeField]
    public Text supplyVideoText;
    [SerializeField]
    public Image supplyVideoIcon;
    [SerializeField]
    public Image coinsImage;
    [SerializeField]
    public Button freeButton;
    [SerializeField]
    public Button videoButton;
    [SerializeField]
    public Button priceButton;

    private Action<ShopItemInfo> clickCallback;
    public ShopItemInfo info;

    public void SetShopListInfo(ShopItemInfo shopItemInfo)
    {
        info = shopItemInfo;
		// Infinite ink shows "Unlimited" with no plus sign; finite amounts show as "+1800".
		if (shopItemInfo.IsInfiniteInk)
		{
			inkText.text = string.Format("{0}", Shop.ShopHelper.FormatInk(shopItemInfo.IsInfiniteInk, shopItemInfo.Ink));
		}
		else if (shopItemInfo.Type == ShopItemType.Video_Supply)
		{
			inkText.text = string.Format("+{0}", Shop.ShopHelper.FormatInk(shopItemInfo.IsInfiniteInk, shopItemInfo.Ink));
		}
		else
		{
			inkText.text = string.Format("+{0}", Shop.ShopHelper.FormatInk(shopItemInfo.IsInfiniteInk, shopItemInfo.Ink));
		}

		if (shopItemInfo.Type == ShopItemType.Video)
        {
            freeButton.gameObject.SetActive(false);
            videoButton.gameObject.SetActive(true);
            // Whether the button can be pressed depends on whether the reward ad is loaded at the
            // moment of binding, and this code sets that state only here.
            videoButton.interactable = AppHintRewardAd.GetInk.IsLoadedWhenShow();
            priceButton.gameObject.SetActive(false);
            videoButton.onClick.AddListener(OnButtonClicked);
        }
        else if (shopItemInfo.Type == ShopItemType.Price)
        {
			freeButton.gameObject.SetActive(false);
			videoButton.gameObject.SetActive(false);
            priceButton.interactable = true;
            priceButton.onClick.AddListener(OnButtonClicked);
            // F2 rounds to two decimals in the current culture, so a Price of 4.99 shows as
            // "$4.99".
            priceText.text = string.Format("${0:F2}", shopItemInfo.Price);
			SetCoinsImage(shopItemInfo.Ink);
        }
        else if (shopItemInfo.Type == ShopItemType.Video_Supply)
        {
            freeButton.gameObject.SetActive(true);
			videoButton.gameObject.SetActive(false);
			priceButton.gameObject.SetActive(false);
            freeButton.interactable = AppHintRewardAd.SupplyInk.IsLoadedWhenShow();
            freeButton.onClick.AddListener(OnButtonClicked);
        }

    }

    public void RegisterClickListener(Action<ShopItemInfo> callback)
    {
        clickCallback = callback;
    }

    public void OnButtonClicked()
    {
        if(clickCallback != null){
            clickCallback(info);
        }
    }

    public void Dispose(){
        clickCallback = null;
    }

	private void SetCoinsImage(float amount)
	{
        string imagePath = "Images/ic_coins_p";
		// The thresholds match the pack sizes, so 1800 picks "Images/ic_coins_p1" and 10000 picks
		// "Images/ic_coins_p2"; an amount above 48000 keeps the bare prefix as its path.
		if (amount <= 1800)
		{
			imagePath = string.Format(imagePath + "{0}", 1);
		}
		else if (amount <= 10000)
		{
			imagePath = string.Format(imagePath + "{0}", 2);
		}
		else if (amount <= 22000)
		{
			imagePath = string.Format(imagePath + "{0}", 3);
		}
		else if (amount <= 48000)
		{
			imagePath = string.Format(imagePath + "{0}", 4);
		}
        Sprite sprite = Resources.Load<Sprite>(imagePath);
        coinsImage.sprite = sprite;
	}
}

/// <summary>
/// Being a struct, ShopItemInfo is copied on assignment, so ShopItem.info is a separate copy from
/// the catalogue entry. IsInfiniteInk marks any negative Ink as unlimited.
/// </summary>
public struct ShopItemInfo
{
    public ShopItemType Type{ get; set; }
    public float Price{get;set;}
    public string SkuInfo{get;set;}
    public int Ink{get;set;}
    public bool ButtonEnable{get;set;}
	public bool IsInfiniteInk
	{
		get
		{
			return Ink < 0;
		}
	}


}
