/*
 * Draws a compact level cell from a LevelCellInfo. It differs from LevelElement in three ways: it
 * hides the number on locked levels, it shows empty stars for them, and it turns the stars back on
 * outside challenge and tutorial modes. Taps go to the registered callback with the stored info,
 * and the gameCenter button opens the platform view for the level. Screenshots come from the
 * passed file, the plain file, then Resources, cached by path in LevelImageCache.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelElementSmall : MonoBehaviour
{
	public Text levelText;
	public GameObject passedImage;
	public GameObject lockedImage;
	
	public RawImage screenshotImage;
	public Button gameCenter;
	public Image star1;
	public Image star2;
	public Image star3;
	public Image newLevel;
	public Sprite starFill;
	public Sprite starEmpty;
	LevelCellInfo info;
	Action<LevelCellInfo> clickCallback;
	
	/// <summary>
	/// Adding the listener here and removing it in OnDestroy binds it once per object.
	/// </summary>
	void Start() {
		if (gameCenter != null) {
			gameCenter.onClick.AddListener(OnGameCenterClicked);
		}
	}

	void OnDestroy() {
		if (gameCenter != null) {
			gameCenter.onClick.RemoveListener(OnGameCenterClicked);
		}
	}
	
	public void SetLevelListInfo(LevelCellInfo levelCellInfo)
	{
		info = levelCellInfo;
		// A chapter must exist for this level, because its IsTutorial flag is read below.
		ChapterInfo inContainChapterInfo = GameRecord.GetChapterByLevel(info.Level);

        int  displayLevel = GameRecord.GetDisplayLevel(levelCellInfo.Level);
        int  displayMaxPassedLevel = GameRecord.GetDisplayLevel(GameRecord.MaxPassedLevel);

        levelText.text = displayLevel.ToString();
		if(null!=passedImage)
			passedImage.SetActive(false);
		lockedImage.SetActive(info.IsLocked);
		// A locked cell shows only the lock image, not the number.
		levelText.gameObject.SetActive(!info.IsLocked);

	    var star = info.Star;
	    // Shown for a passed level in challenge mode, or for any passed non-tutorial level with
	    // three stars.
	    if ((SceneNavigator.mIsChallenge&&info.IsPassed)
	        || (!GameRecord.IsTutorialLevel(info.Level)&& info.IsPassed && star==3))
	    {
		    if (gameCenter != null)
		    {
			    gameCenter.gameObject.SetActive(true);
		    }
	    }
	    else
	    {
		    if (gameCenter != null)
		    {
			    gameCenter.gameObject.SetActive(false);
		    }
	    }
	    // A locked level always gets empty stars; for example, a locked level with a star value of
	    // 3 shows three empty sprites.
	    star1.sprite = (star>0&& !info.IsLocked)?starFill:starEmpty;
	    star2.sprite = (star>1&& !info.IsLocked)?starFill:starEmpty;
	    star3.sprite = (star>2&& !info.IsLocked)?starFill:starEmpty;
	    
	    if (SceneNavigator.mIsChallenge || inContainChapterInfo.IsTutorial)
	    {
		    star1.gameObject.SetActive(false);
		    star2.gameObject.SetActive(false);
		    star3.gameObject.SetActive(false);
	    }
	    else
	    {
		    // Turning the stars back on here lets a cell last used in challenge or tutorial mode
		    // show them again.
		    star1.gameObject.SetActive(true);
		    star2.gameObject.SetActive(true);
		    star3.gameObject.SetActive(true);
	    }
	    
		setScreenshotImg();
	}

	public void RegisterClickListener(Action<LevelCellInfo> callback)
	{
		clickCallback = callback;
	}
	
	public void OnButtonClicked()
	{
		if (clickCallback != null)
		{
			clickCallback (info);
		}
	}
	public void  onGameCenterClick(int level)
	{
		// Passes false and the level number stored in info, not the real level id.
		PlatformUtils.ShowGameCenter(false, level);
	}
	public void setScreenshotImg()
	{
		if(null==screenshotImage)
		{
			return;
		}
			
		var levelId = GameRecord.GetRealLevelId(info.Level);
		var downloadPath = Utils.ImageUtil.GetPassedScreenshotFilePath(true, levelId);
		var cached = LevelImageCache.Instance.GetCachedImage(downloadPath);
		// A passed-screenshot file counts only when the level is passed; otherwise the plain
		// screenshot and Resources fallbacks are tried.
		if (info.IsPassed&&File.Exists(downloadPath))
		{				
			screenshotImage.gameObject.SetActive(true);
			if (cached != null)
			{
				screenshotImage.texture = cached;
			}
			else
			{
				
				var tex = Utils.ImageUtil.LoadImageFromFile(downloadPath);
				screenshotImage.texture = tex;
				LevelImageCache.Instance.CacheImage(downloadPath, tex);
			}
		}
		else
		{
			LoadAndShowFromAndroidPath(downloadPath, levelId, cached);
		}
	}

	void OnGameCenterClicked() {
		onGameCenterClick(info.Level);
	}
	
	void LoadAndShowFromAndroidPath(string path, int levelId, Texture2D texture)
	{

		// if the level is a new level, then that represent file won't exist in persistent data path.
		path = Utils.ImageUtil.GetScreenshotFilePath(true,levelId);
		texture = LevelImageCache.Instance.GetCachedImage(path);
		if (texture != null)
		{
			screenshotImage.gameObject.SetActive(true);
			screenshotImage.texture = texture;
		}
		else if (File.Exists(path))
		{
			screenshotImage.gameObject.SetActive(true);
			var tex = Utils.ImageUtil.LoadImageFromFile(path);
			screenshotImage.texture = tex;
			LevelImageCache.Instance.CacheImage(path, tex);
		}
		else
		{
			LoadAndShowFromResoures(path, levelId, texture);
		}
	}
	
	void LoadAndShowFromResoures(string path, int levelId, Texture2D texture)
	{
		// The Resources path doubles as the cache key. When nothing is found, the image is hidden
		// and its texture cleared.
		path = "Screenshots/" + levelId;
		texture = LevelImageCache.Instance.GetCachedImage(path);
		if (texture != null)
		{
			screenshotImage.gameObject.SetActive(true);
			screenshotImage.texture = texture;
		}
		else
		{
			texture = Utils.ImageUtil.LoadTextureFromResoures(path);
			if (texture != null)
			{
				screenshotImage.gameObject.SetActive(true);
				screenshotImage.texture = texture;
				LevelImageCache.Instance.CacheImage(path, texture);
			}
			else
			{
				screenshotImage.gameObject.SetActive(false);
				screenshotImage.texture = null;
			}
		}
	}
}
