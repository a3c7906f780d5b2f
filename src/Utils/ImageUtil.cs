/*
 * Static helpers for image and video files. They build file names and full paths under directories
 * held by Reg, load textures from disk or Resources, resample a texture to new dimensions, and
 * pick a button sprite by type.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Utils
{
    public class ImageUtil
    {
        public ImageUtil()
        {
        }

        /// <summary>
        /// 获得分享图片名字
        /// </summary>
        /// <param name="isWin">是否成功</param>
        /// <param name="level">真实关卡数</param>
        public static string GetPassedScreenshotFileName(bool isWin, int level)
        {
            // For example, level 12 with isWin false yields level12_failure.png.
            return string.Format("level{0}_{1}.png", level, isWin ? "sucess" : "failure");
        }

        /// <summary>
        /// 获得关卡图片名字
        /// </summary>
        /// <param name="level">真实关卡数</param>
        public static string GetScreenshotFileName(int level)
        {
            return string.Format("{0}.png", level);
        }

        /// <summary>
        /// 获得分享图片全路径
        /// </summary>
        /// <param name="isWin">是否成功</param>
        /// <param name="level">真实关卡数</param>
        public static string GetPassedScreenshotFilePath(bool isWin, int level)
        {
            return Path.Combine(
                Reg.passedImgSavedPath,
                GetPassedScreenshotFileName(isWin, level)
            );
        }

        /// <summary>
        /// 获得关卡图片全路径
        /// </summary>
        /// <param name="isWin">是否成功</param>
        /// <param name="realLevelId">真实关卡数</param>
        public static string GetScreenshotFilePath(bool isWin, int realLevelId)
        {
            // The name depends only on realLevelId, so 7 gives 7.png under Reg.imgSavedPath.
            return Path.Combine(
                Reg.imgSavedPath,
                GetScreenshotFileName(realLevelId)
            );
        }

        public static string GetImageCachePath(string url)
        {
            // The url string is used unchanged as the file name, with .jpg appended.
            return Path.Combine(Reg.imgCachePath, url + ".jpg");
        }
        
        /// <summary>
        /// 获得游戏视频保存路径
        /// </summary>
        public static string GetVideoFilePath()
        {
            // The name is the app name plus .mp4, so every call returns the same path.
            return Path.Combine(
                 Reg.videoSavedPath,
                 PlatformUtils.GetAppName() + ".mp4"
             );
        }

        /// <summary>
        /// 从路径加载本地图片
        /// </summary>
        public static Texture2D LoadImageFromFile(string filePath)
        {
            // This stays null when the file is missing or reading or decoding throws, so callers
            // must check for null.
            Texture2D tex = null;
            try
            {
                if (File.Exists(filePath))
                {
                    byte[] fileData = File.ReadAllBytes(filePath);

                    // The 2x2 size is a placeholder, because LoadImage resizes the texture to the
                    // decoded image's dimensions.
                    tex = new Texture2D(2, 2);
                    tex.LoadImage(fileData);
                }
            }
            catch (Exception)
            {
                tex = null;
            }
           
            return tex;
        }


        /// <summary>
        /// 从res中加载图片
        /// </summary>
        public static Texture2D LoadTextureFromResoures(string resPath)
        {
            // This returns null when no Texture2D exists at resPath, which is relative to a
            // Resources folder.
            Texture2D tex = Resources.Load<Texture2D>(resPath);
            return tex;
        }

        public static Texture2D Resize(Texture2D source, int destWidth, int destHeight)
        {
            Texture2D result = new Texture2D(destWidth, destHeight, source.format, true);
            // Level 0 of the new texture holds destWidth*destHeight entries, which the loop fills
            // row by row.
            Color[] rpixels = result.GetPixels(0);
            // This reduces to 1/destWidth, the normalized step per destination column, and incY
            // likewise is 1/destHeight.
            float incX = (1.0f / (float)source.width) * ((float)source.width / destWidth);
            float incY = (1.0f / (float)source.height) * ((float)source.height / destHeight);
            for (int px = 0; px < rpixels.Length; px++)
            {
                // px % destWidth is the column and px / destWidth is the row, so with destWidth 4,
                // px 6 samples u 0.5, v 0.25 in normalized source coordinates.
                rpixels[px] = source.GetPixelBilinear(incX * ((float)px % destWidth),
                               incY * Mathf.Floor(px / destWidth));
            }
            result.SetPixels(rpixels, 0);
            // Apply uploads the written pixels to the GPU, and without it rendering shows the
            // texture's original contents.
            result.Apply();
            return result;
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        public static Sprite GetButtonImage(ButtonImageType type)
        {
            // The initial value is the fallback for any type the switch does not match.
            string resPath = "Images/btn_disable";
            switch (type)
            {
                case ButtonImageType.ORANGE:
                    resPath = "Images/btn_orange";
                    break;

                case ButtonImageType.BLUE:
                    resPath = "Images/btn_blue";
                    break;

                case ButtonImageType.DISABLE:
                    resPath = "Images/btn_disable";
                    break;
            }
            // This returns null if no sprite exists at the chosen path.
            return Resources.Load<Sprite>(resPath);
        }
    }
}
