/*
 * Hides the remove-ads button below display level 10, when VIP features are hidden, or when an
 * ad-free purchase is already owned. Otherwise it listens for successful payments and hides itself
 * when one of the listed ad-removing products is bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveAdsButton : MonoBehaviour
{
	private void Start()
	{
		var level = GameRecord.GetDisplayLevel(GameRecord.MaxPassedLevel);
		if (level < 10 || ConfigController.IsVIPFuncHide() || PlatformUtils.IsAdFreeUser() ||
			PlatformUtils.IsSuperiorBundleUnlocked() || PlatformUtils.IsWeeklySubscribeUnlocked())
		{
			gameObject.SetActive(false);
		}
		else
		{
			Reg.EventDispatcher.AddEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
		}
	}

	private void OnDestroy()
	{
		Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
	}

	public void OnPaySuccess(AppEvent<string> appEvent)
	{
		var productId = appEvent.data;
		if (productId == "remove_ads" || productId == "superior_bundle" ||
			productId == "shop_superior_bundle" || productId == "week_card" ||
			productId == "no_ads"  || productId == "remove_ads_discount")
		{
			// It unsubscribes before deactivating so that later payment events no longer reach
			// this object.
			Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
			gameObject.SetActive(false);
		}
	}
}
