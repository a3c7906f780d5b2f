/*
 * Starts store purchases through PlatformUtils and turns their results into app-wide events. Each
 * public purchase call triggers a platform purchase and opens the loading dialog. The private
 * success, failure and cheating handlers close that dialog and dispatch "payment_successed" with
 * the SKU or "payment_failed" through Reg.EventDispatcher, so pages such as settings react without
 * holding a reference to this class.
 */
using Controllers;
using DG.Tweening;
using UnityEngine;

namespace Controllers
{
    public class PaymentController : MonoSingleton<PaymentController>
    {
        public const string SKU_WEEKLY_CARD = "week_card";

        /// <summary>
        /// Set only by GotoPayment and overwritten on each call, so it holds the most recent item.
        /// </summary>
        private ShopItemInfo curShopItemInfo;

        public void GotoPayment(ShopItemInfo shopItemInfo, string source = null)
        {
            curShopItemInfo = shopItemInfo;
            var sku = curShopItemInfo.SkuInfo;
            PlatformUtils.BuyInk(sku);
            // The loading dialog opened here stays up until PaymentSuccess, PaymentFailure or
            // PaymentCheating calls EndLoading.
            LoadingDialog.StartLoading();
        }

        public void PayRemoveAds()
        {
            PlatformUtils.PayRemoveAds();
            LoadingDialog.StartLoading();
        }

        public void PaySuperiorBundle()
        {
            PlatformUtils.PaySuperiorBundle();
            LoadingDialog.StartLoading();
        }
        
        public void PayNoAds()
        {
            PlatformUtils.PayNoAds();
            LoadingDialog.StartLoading();
        }

        public void PayShopSuperiorBundle()
        {
            PlatformUtils.PayShopSuperiorBundle();
            LoadingDialog.StartLoading();
        }

        public void PaySubscription()
        {
            PlatformUtils.PaySubscription();
            LoadingDialog.StartLoading();
        }

        public void RestorePurchases()
        {
        }

        // 购买成功
        private void PaymentSuccess(string sku)
        {
            LoadingDialog.EndLoading();
            // The SKU is the event data; SettingsController compares it with
            // GetSuperiouBundleSku(true) to decide on the coin reward.
            Reg.EventDispatcher.DispatchEventWith<string>("payment_successed", sku);
        }

        // 购买失败
        private void PaymentFailure(string msg)
        {
            AndroidAdBridge.Instance.logMsg("PaymentFailure msg:" + msg);
            LoadingDialog.EndLoading();
            Reg.EventDispatcher.DispatchEvent("payment_failed");
        }

        // 购买作弊
        private void PaymentCheating(string msg)
        {
            AndroidAdBridge.Instance.logMsg("PaymentCheating msg:" + msg);
            LoadingDialog.EndLoading();
            // Listeners get the same event as a plain failure; only the logged prefix differs.
            Reg.EventDispatcher.DispatchEvent("payment_failed");
        }

        // 退款撤消
        public void PaymentRevoke(string sku)
        {
        }

        public string GetSuperiouBundleSku(bool isFromShop)
        {
            // Shop and non-shop purchases of the bundle use distinct SKUs, e.g. true gives
            // "shop_superior_bundle".
            return isFromShop ? "shop_superior_bundle" : "superior_bundle";
        }

        private void VIPLogin()
        {
            Reg.EventDispatcher.DispatchEvent("vip_login");
        }

        private void VIPSubscribeSuccess()
        {
            Reg.EventDispatcher.DispatchEvent("vip_subscribe_success");
        }
    }
}
