/*
 * Shows the settings account panel: sign-in state, display name, VIP styling and profile photo.
 * Start draws the panel and subscribes to the login and subscription events, then tries LoadPhoto
 * once a second without end. LoadPhoto downloads only when a user with a photo address is known
 * and isUserInfoUpdated is set, then clears the flag, so each login notice leads to one download.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SettingLogin : MonoBehaviour
{

	[SerializeField]
	private Sprite[] backgroundSprites;

	[SerializeField]
	private Sprite[] vipTagSprites;

	[SerializeField]
	private Image background;

	[SerializeField]
	private Image lines;

	[SerializeField]
	private GameObject crown;

	[SerializeField]
	private Image photo;

	[SerializeField]
	private Text userName;

	[SerializeField]
	private Button loginButton;

	[SerializeField]
	private Button trailVIPButton;

	[SerializeField]
	private Image VIPTag;

	private User user;
	
	//Control the sync timing for the UI and the return value of platformutils user photo.
	private bool isUserInfoUpdated = true;
	
	/// <summary>
	/// Returning IEnumerator makes Unity run Start as a coroutine, so the loop stops only when the
	/// GameObject is destroyed or deactivated.
	/// </summary>
	private IEnumerator Start()
	{
		this.RefreshUI();
		this.RegisterEvents();

        while (true)
        {
			yield return LoadPhoto();
        	yield return new WaitForSeconds(1);
        }


	}

	void OnDestroy()
	{
		this.UnregisterEvents();
	}
	public void RegisterEvents()
	{
		Reg.EventDispatcher.AddEventListener<AppEvent>("vip_login", OnLoginSuccess);
		Reg.EventDispatcher.AddEventListener<AppEvent>("vip_subscribe_success", OnSubscribeSuccess);
	}
	
	public void UnregisterEvents()
	{
		Reg.EventDispatcher.RemoveEventListener<AppEvent>("vip_login", OnLoginSuccess);
		Reg.EventDispatcher.RemoveEventListener<AppEvent>("vip_subscribe_success", OnSubscribeSuccess);
	}

	public void RefreshUI()
	{
		// When VIP features are hidden, user is left unchanged (null at first), so the photo loop
		// has nothing to download.
		if (!PlatformUtils.IsShowVIPFeatures())
			return;
		user = PlatformUtils.GetUser();

		var isVIP = false;
		if (user != null)
		{
			isVIP = PlatformUtils.CheckVIP();
		}

		// State 1 means no user, 2 a user without VIP, and 3 a VIP user; CheckVIP is asked only
		// when a user exists.
		var state = 1;
		if (user != null)
		{
			state = 2;
			if (isVIP)
			{
				state = 3;
			}
		}
		SetupButtons(state);
	}

	void SetupButtons(int state)
		{
		switch (state)
		{
			// backgroundSprites and vipTagSprites each need two entries: index 0 for non-VIP and
			// index 1 for VIP.
			case 1:
			{
				//Not login
				this.background.sprite = this.backgroundSprites[0];
				lines.gameObject.SetActive(false);
				crown.SetActive(false);

				photo.gameObject.SetActive(true);
				this.userName.gameObject.SetActive(false);

				this.loginButton.gameObject.SetActive(true);
				this.trailVIPButton.gameObject.SetActive(false);

				VIPTag.gameObject.SetActive(false);
				break;
			}
			case 2:
			{
				//Login not VIP
				this.background.sprite = this.backgroundSprites[0];
				lines.gameObject.SetActive(false);
				crown.SetActive(false);

				photo.gameObject.SetActive(true);
				this.userName.gameObject.SetActive(true);
				this.userName.text = user.displayName;

				this.loginButton.gameObject.SetActive(false);
				this.trailVIPButton.gameObject.SetActive(true);

				VIPTag.gameObject.SetActive(true);
				VIPTag.sprite = vipTagSprites[0];
				break;
			}
			case 3:
			{
				//Login and VIP
				this.background.sprite = this.backgroundSprites[1];
				lines.gameObject.SetActive(true);
				crown.SetActive(true);

				photo.gameObject.SetActive(true);
				this.userName.gameObject.SetActive(true);
				this.userName.text = user.displayName;


				this.loginButton.gameObject.SetActive(false);
				this.trailVIPButton.gameObject.SetActive(false);

				VIPTag.gameObject.SetActive(true);
				VIPTag.sprite = vipTagSprites[1];

				break;
			}
			default:
			{
				break;
			}
		}
	}

	IEnumerator LoadPhoto()
	{
		if (user != null && !string.IsNullOrEmpty(user.profilePhoto) && isUserInfoUpdated)
		{
			// The using block disposes the request after its texture is read. The flag is cleared
			// even when no texture comes back, so a retry waits for the next
			// NotifyUserInfoUpdated.
			using (WWW www = new WWW(user.profilePhoto))
			{
				yield return www;
				Texture2D texture = www.texture;
				// A pivot of (0,0) anchors the sprite at its bottom-left corner, and the sprite
				// covers the whole downloaded texture.
				if (texture != null)
					// Set sprite according this texture.
					this.photo.sprite = Sprite.Create(texture,
					                                  new Rect(0, 0, texture.width, texture.height),
					                                  new Vector2(0, 0));

				//Set the flag false to avoid replay the wwww request often
				this.isUserInfoUpdated = false;

			}
		}
	}

	public void NotifyUserInfoUpdated() {
		this.isUserInfoUpdated = true;
	}

	public void OnLoginClick()
	{
		PlatformUtils.Login();

	}

	public void OnTrailClick()
	{
		PlatformUtils.PaySubscription();
	}

	public void OnLoginSuccess(AppEvent appEvent)
    {
		// RefreshUI runs first, so user is set before the raised flag lets the next loop pass
		// download the photo.
		this.RefreshUI();
		this.NotifyUserInfoUpdated();
	}
	
	public void OnSubscribeSuccess(AppEvent appEvent)
    {
		this.RefreshUI();
	}
}
