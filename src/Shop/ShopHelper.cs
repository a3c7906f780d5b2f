/*
 * Supplies the shop's fixed catalogue of four priced ink packs and formats ink amounts for
 * display.
 */
using System.Collections.Generic;

namespace Shop
{
    public class ShopHelper
    {
        private static List<ShopItemInfo> shopItems;

        public static List<ShopItemInfo> GetShopInfos(){
            // Each call builds a new list and replaces the static field, so lists returned by
            // separate calls are distinct objects.
            shopItems = new List<ShopItemInfo>();
            var shopItemNormal = new ShopItemInfo();
            shopItemNormal.Type = ShopItemType.Price;
            shopItemNormal.Price = (float)0.99;
            shopItemNormal.SkuInfo = "coin_pack_1";
			shopItemNormal.Ink = 1800;
			shopItems.Add(shopItemNormal);
            var shop5 = new ShopItemInfo();
            shop5.Type = ShopItemType.Price;
            shop5.Price = (float)4.99;
			shop5.Ink = 10000;
			shop5.SkuInfo = "coin_pack_5";
			shopItems.Add(shop5);
			var shop10 = new ShopItemInfo()
			{
				Type = ShopItemType.Price,
				Price = (float)9.99,
				Ink = 22000,
				SkuInfo = "coin_pack_10",
			};
			shopItems.Add(shop10);
			var shop20 = new ShopItemInfo()
			{
				Type = ShopItemType.Price,
				Price = (float)19.99,
				Ink = 48000,
				SkuInfo = "coin_pack_20",
			};
			shopItems.Add(shop20);
            return shopItems;
        }

        public static string FormatInk(bool isInfiniteInk, int ink){
            // The flag wins over the number: true gives "Unlimited" and false gives the plain
            // integer, so 1800 becomes "1800".
            return isInfiniteInk ? "Unlimited" :string.Format("{0}", ink);
        }

    }
}
