// Stands in for UnityEngine.Application: an Android device whose data folder is GAME_DATA_DIR.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { Android }

    public static class Application
    {
        static string dataPath;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string persistentDataPath =>
            dataPath ??= Directory.CreateDirectory(Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? ".userdata")).FullName;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }
}
