// Stands in for Unity's AndroidJavaClass bound to the game's native activity: FB connect and cloud save (a file in persistentDataPath).
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className) { }

        static string SaveFile => Path.Combine(Application.persistentDataPath, "cloud_record.txt");

        /// <summary>
        /// Any method name and arguments give the stored FB-connected flag cast to T, unlike Unity,
        /// which calls the named static Java method.
        /// </summary>
        public T CallStatic<T>(string method, params object[] args) => (T)(object)(PlayerPrefs.GetInt("platform_fb_connected", 0) == 1);

        public void CallStatic(string method, params object[] args)
        {
            if (method == "connectFb")
            {
                PlayerPrefs.SetInt("platform_fb_connected", 1);
                PlatformUtils.Later(() => DataSyncMonitor.Instance.gameObject.SendMessage("OnFBConnected"));
            }
            else if (method == "uploadRecordData")
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(SaveFile, (string)args[0]);
                Answer("OnUploadComplete", "1");
            }
            else if (method == "loadRecordData")
                Answer("OnLoadComplete", File.Exists(SaveFile) ? File.ReadAllText(SaveFile) : "");
        }

        static void Answer(string method, string arg) => PlatformUtils.Later(() => DataSyncMonitor.Instance.gameObject.SendMessage(method, arg));
    }
}
