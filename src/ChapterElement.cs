/*
 * Fills one chapter card in a chapter list from a ChapterInfo and hands taps to a registered
 * callback. SetChapterListInfo sets the title, level range, lock state and star tally, then calls
 * setScreenshotImg. That method tries three sources in order: a passed-level screenshot file, the
 * plain screenshot file, then a Resources texture under "Screenshots/". Each source is looked up
 * in LevelImageCache under its own path, and every texture loaded from disk or Resources is stored
 * there for later cards.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChapterElement : MonoBehaviour
{
	public Text chapterText;
	public Text levelInfoText;
	public GameObject passedImage;
	public GameObject lockedImage;
	public GameObject unlockInfo;
	public RawImage screenshotImage;
	public Text starNumToUnlock;
	public Text passedText;
	ChapterInfo info;
	Action<ChapterInfo> clickCallback;
	public void SetChapterListInfo(ChapterInfo chapterCellInfo)
	{
		info = chapterCellInfo;
		chapterText.text = chapterCellInfo.Name;
		
		// The first chapter shows no range. Otherwise, for example, startLevel 11 with LevelCount
		// 10 shows the display values of levels 11 and 20 joined by "-".
		if (chapterCellInfo.startLevel == 1)
		{
			levelInfoText.gameObject.SetActive(false);
		}
		else
		{
			levelInfoText.gameObject.SetActive(true);
			levelInfoText.text = GameRecord.GetDisplayLevel(chapterCellInfo.startLevel) + "-" + GameRecord.GetDisplayLevel(chapterCellInfo.startLevel + chapterCellInfo.LevelCount - 1);
		}
		
		passedImage.SetActive(false);
		
		// Chapter id 1 is always shown unlocked, whatever IsLocked says.
		if (info.id == 1)
		{
			lockedImage.SetActive(false);
			unlockInfo.SetActive(false);
		}
		else
		{
			lockedImage.SetActive(info.IsLocked);
			unlockInfo.SetActive(info.IsLocked);
		}
		
		if (info.IsTutorial)
		{
			this.passedText.gameObject.SetActive(false);
		}
		else
		{
			this.passedText.gameObject.SetActive(true);
			// Each level can give three stars, so 17 stars in a 10-level chapter reads "17/30".
			this.passedText.text = string.Format("{0}/{1}", this.info.Star, this.info.LevelCount*3);
		}
		
		// Level startLevel-1 lies in the preceding chapter, whose UnlockNextChapterStarNum is the
		// star count shown for unlocking this one; with no such chapter the label is left blank.
		ChapterInfo unlockNextChapter = GameRecord.GetChapterByLevel(info.startLevel - 1);
		if (null != unlockNextChapter)
		{
			starNumToUnlock.text = string.Format("{0}", unlockNextChapter.UnlockNextChapterStarNum);
		}
		else
		{
			starNumToUnlock.text = string.Empty;
		}
		setScreenshotImg();
	}

	public void RegisterClickListener(Action<ChapterInfo> callback)
	{
		clickCallback = callback;
	}

	public void OnButtonClicked()
	{
		if (clickCallback != null)
		{
			// Passes the ChapterInfo stored by the last SetChapterListInfo call.
			clickCallback (info);
		}
	}

	public void setScreenshotImg()
	{
		int levelId = info.StartLevelId;
		
		var downloadPath = Utils.ImageUtil.GetPassedScreenshotFilePath(true, levelId);
		var cached = LevelImageCache.Instance.GetCachedImage(downloadPath);
		// The file on disk decides this branch; the cached texture is used only after the file is
		// found to exist.
		if (File.Exists(downloadPath))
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
	
	/// <summary>
	/// Tries the plain screenshot path for the level, first in the cache and then on disk, and goes
	/// on to Resources when neither has it.
	/// </summary>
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
			var tex = Utils.ImageUtil.LoadImageFromFile(path);
			screenshotImage.texture = tex;
			LevelImageCache.Instance.CacheImage(path, tex);
		}
		else
		{
			LoadAndShowFromResoures(path, levelId, texture);
		}
	}
	
	/// <summary>
	/// The Resources path, such as "Screenshots/42", is also the cache key. When nothing loads, the
	/// image is hidden and its texture cleared, so a reused card shows no earlier picture.
	/// </summary>
	void LoadAndShowFromResoures(string path, int levelId, Texture2D texture)
	{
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
