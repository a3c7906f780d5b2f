/*
 * Builds file paths by prefixing a file name with one of two base directories.
 */
using UnityEngine;

public class PathUtil
{
    public PathUtil()
    {
    }

    //获取可以存储，或者直接读取的目录路径
    public static string GetPath(string fileName)
    {
        // This is plain concatenation, so the base path needs its own trailing separator.
        return string.Format("{0}{1}", PlatformUtils.GetCachedPath(), fileName);
    }

    //获取Unity中的persistentDataPath目录 相关路径
    public static string GetUnityPersistentDataPath(string fileName)
    {
        return string.Format("{0}{1}", Application.persistentDataPath, fileName);
    }
}
