/*
 * Lists the shop's entries, starts a payment for the tapped one and credits coins when a payment
 * succeeds. ShowDialog opens the dialog by name and shows or hides the coin-shortage tip. Show
 * builds one item per entry and subscribes to the payment-success event. OnDestroy disposes those
 * items and unsubscribes, and Close broadcasts shop_dialog_closed.
 */
using System.Collections.Generic;
using Controllers;
using UnityEngine;

public class ShopDialog : Dialog
{
    [SerializeField]
    private Transform scrollContent;
    [SerializeField]
    private ShopItem shopItemPrefab;
    [SerializeField]
    private GameObject notEnoughCoinsTip;

    private List<ShopItem> items = new List<ShopItem>();

    // isCoinsShort: 金币不够时打开，显示提示
    public static void ShowDialog(bool isCoinsShort = false)
    {
        // The as cast gives null if the opened dialog is not a ShopDialog, and the tip is then
        // left as it was.
        ShopDialog dialog = DialogUtil.ShowDialog("ShopDialog") as ShopDialog;
        if (dialog != null)
        {
            dialog.notEnoughCoinsTip.SetActive(isCoinsShort);
        }
    }

    public override void Show()
    {
        base.Show();
        foreach (ShopItemInfo info in Shop.ShopHelper.GetShopInfos())
        {
            ShopItem item = Instantiate(shopItemPrefab, scrollContent);
            item.SetShopListInfo(info);
            item.RegisterClickListener(OnShopItemClicked);
            items.Add(item);
        }
        Reg.EventDispatcher.AddEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
    }

    private void OnDestroy()
    {
        foreach (ShopItem item in items)
        {
            // The items list is the only record of the instantiated entries, so each one is
            // disposed here when the dialog object goes away.
            item.Dispose();
        }
        Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
    }

    private void OnShopItemClicked(ShopItemInfo info)
    {
        PaymentController.Instance.GotoPayment(info, "shop");
    }

    public void OnPaySuccess(AppEvent<string> appEvent)
    {
        foreach (ShopItemInfo info in Shop.ShopHelper.GetShopInfos())
        {
            // Each entry whose SkuInfo matches the event's data adds its Ink, and a sku that
            // matches no entry adds nothing.
            if (info.SkuInfo == appEvent.data)
            {
                GameRecord.AddCoins(info.Ink);
            }
        }
    }

    public void OnCloseClicked()
    {
        Close();
    }

    public override void Close()
    {
        base.Close();
        Reg.EventDispatcher.DispatchEvent("shop_dialog_closed");
    }
}
