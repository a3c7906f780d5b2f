/*
 * Holds one process-wide cache of textures keyed by file or Resources path, created on first
 * Instance access. A later CacheImage call for the same path replaces the entry, and no shown code
 * removes entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelImageCache
{
	private Dictionary<string, Texture2D> textures;

    private LevelImageCache()
    {
        textures = new Dictionary<string, Texture2D>();
    }

    private static LevelImageCache instance = null;

    public static LevelImageCache Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LevelImageCache();
            }
            return instance;
        }
        }

	public void CacheImage(string path, Texture2D texture)
	{
		// A null or empty path is never stored, so GetCachedImage returns null for one.
		if (string.IsNullOrEmpty(path))
		{
			return;
		}
		this.textures[path] = texture;
	}

	public Texture2D GetCachedImage(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}
		if (this.textures.ContainsKey(path))
		{
			return this.textures[path];
		}
		return null;
	}

}
