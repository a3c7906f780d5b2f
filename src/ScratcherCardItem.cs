/*
 * SetCardInfo sets the gift's picture and text, enables or blocks the eraser, and subscribes the
 * card to three dispatcher events; OnDestroy removes the same three. Unlocking by video takes two
 * events: the reward marks the card, and the close that follows reveals the eraser. The gift is
 * granted at most once, when the eraser's reward event arrives while the pointer is over this
 * card.
 */
using UnityEngine;
using UnityEngine.UI;

// a scratch card: its gift lies under the eraser; scratching it off grants the gift, a card that needs a video unlocks after one
public class ScratcherCardItem : MonoBehaviour
{
    [SerializeField] private Image giftImage;
    [SerializeField] private Text giftText;
    [SerializeField] private EraserTexure eraser;
    [SerializeField] private Button videoButton;

    private GiftType giftType;
    private int coins;
    private bool isVideoRewarded;
    private bool isRewarded;

    public void SetCardInfo(GiftType type, bool isNeedVideo)
    {
        giftType = type;
        if (type == GiftType.Coin_200_300)
        {
            // Integer Range excludes the top, so this gives 200 to 299, and the next branch 300 to
            // 499.
            coins = Random.Range(200, 300);
        }
        else if (type == GiftType.Coin_300_500)
        {
            coins = Random.Range(300, 500);
        }

        // Only the coin cases use the coins field.
        if (type == GiftType.Stickman)
        {
            StickUpgradeItem item = StickUpgradeManager.Instance.GetRareStickmanItem(false);
            // With no rare stickman to offer, the image is cleared.
            giftImage.sprite = item != null ? StickUpgradeManager.Instance.GetStickmanSprite(item) : null;
            giftText.text = "RARE";
        }
        else if (type == GiftType.Boost1 || type == GiftType.Boost2)
        {
            giftImage.sprite = Resources.Load<Sprite>("Images/ic_boost");
            // Boost2 shows "Boost X2" and Boost1 shows "Boost X1".
            giftText.text = string.Format("Boost X{0}", type == GiftType.Boost2 ? 2 : 1);
        }
        else
        {
            giftImage.sprite = Resources.Load<Sprite>("Images/ic_coins_p4");
            giftText.text = "+" + coins;
        }

        // a card behind a video can't be scratched until the video is watched
        eraser.enabled = !isNeedVideo;
        videoButton.gameObject.SetActive(isNeedVideo);
        videoButton.onClick.AddListener(OnVideoClicked);

        // These must match the removals in OnDestroy in name, type and method, or removal finds
        // nothing.
        Reg.EventDispatcher.AddEventListener<AppEvent<int>>(EventName.EVENT_GET_REWARD, OnGetReward);
        Reg.EventDispatcher.AddEventListener<AppEvent<string>>("SCVideoRewarded", OnVideoReward);
        Reg.EventDispatcher.AddEventListener<AppEvent>("SCVideoClosed", OnVideoClosed);
    }

    void OnDestroy()
    {
        Reg.EventDispatcher.RemoveEventListener<AppEvent<int>>(EventName.EVENT_GET_REWARD, OnGetReward);
        Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("SCVideoRewarded", OnVideoReward);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("SCVideoClosed", OnVideoClosed);
    }

    public void OnVideoClicked()
    {
        VideoController.Instance.TryLookVideo(AppHintRewardAd.ScratchCard);
    }

    void OnVideoReward(AppEvent<string> evt)
    {
        // Only a card whose video button still shows takes the reward and counts the view.
        if (videoButton.gameObject.activeSelf)
        {
            isVideoRewarded = true;
            UserStrategy.RecordVideoAdWatchTimes();
        }
    }

    void OnVideoClosed(AppEvent evt)
    {
        // Unlocking waits for the close, so the button and eraser change only after the video is
        // dismissed.
        if (isVideoRewarded)
        {
            videoButton.gameObject.SetActive(false);
            eraser.enabled = true;
        }
    }

    // every card's eraser reports through the same event: the scratched card is the one under the finger
    void OnGetReward(AppEvent<int> evt)
    {
        RectTransform rectTransform = eraser.image.rectTransform;
        Vector2 point;
        // The pointer is converted into the eraser image's local space using the canvas camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, Input.mousePosition, eraser.canvas.worldCamera, out point);
        // isRewarded stops repeat grants from later eraser events.
        if (isRewarded || !rectTransform.rect.Contains(point))
        {
            return;
        }
        isRewarded = true;

        switch (giftType)
        {
            case GiftType.Coin_200_300:
            case GiftType.Coin_300_500:
                // The coins fly from the gift image's position.
                AddCoinsAnimation.AddCoins(coins, giftImage.transform.position, true);
                break;
            case GiftType.Boost1:
            case GiftType.Boost2:
                CPlayerPrefs.AddFreeBoostTimes(giftType == GiftType.Boost2 ? 2 : 1);
                // The boost count is saved at once.
                CPlayerPrefs.Save();
                break;
            case GiftType.Stickman:
                StickUpgradeItem item = StickUpgradeManager.Instance.GetRareStickmanItem(false);
                // Nothing is granted if no rare stickman is available.
                if (item != null)
                {
                    StickUpgradeManager.Instance.UnlockStickman(item.id);
                }
                break;
        }
    }
}
