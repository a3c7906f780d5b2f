/*
 * Reads and writes one serialized value of type T per file name, using the location from
 * PathUtil.GetPath and falling back to the Unity persistent-data location. Load prefers the
 * primary file. If only the persistent-data copy exists, Load copies it to the primary location
 * and reads it there, or reads it in place if the copy throws. Save writes the primary file and
 * retries at the persistent-data location when the first write throws.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class CacheUtil<T>
{
    public static T Load(string file)
    {
        // Stays default(T) when neither file exists, so callers get null or zero rather than an
        // exception.
        T value = default(T);
        string path = PathUtil.GetPath(file);
        FileInfo fileInfo = new FileInfo(path);
        if (File.Exists(path))
        {
            LoadFromBinary(path, out value);
        }
        else
        {
            string unityPersistentDataFile = PathUtil.GetUnityPersistentDataPath(file);
            FileInfo unityPersistentDataFileInfo = new FileInfo(unityPersistentDataFile);
            if (unityPersistentDataFileInfo.Exists)
            {
                try
                {
                    string directory = fileInfo.Directory.FullName;
                    if (!Directory.Exists(directory))
                        Directory.CreateDirectory(directory);
                    // The destination is known to be absent at this point, so CopyTo without
                    // overwrite does not collide with an existing file.
                    unityPersistentDataFileInfo.CopyTo(path);
                }
                catch (System.Exception exception)
                {
                     // Reading straight from the persistent-data copy keeps the load working when
                     // the primary directory can't be written.
                     path = unityPersistentDataFile;
                }

                if (File.Exists(path))
                    LoadFromBinary(path, out value);
            }
        }
        return value;
    }
		
    private static void LoadFromBinary(string path, out T value)
    {
        using (FileStream stream = File.Open(path, FileMode.Open))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // The cast throws if the stored object is not a T, and deserialization errors
            // propagate to the caller of Load.
            value = (T)formatter.Deserialize(stream);
        }
    }
		
    public static void Save(T value, string file)
    {
        string path = PathUtil.GetPath(file);
        try
        {
            SaveBinary(value, path);
        }
        catch (System.Exception exception)
        {
            // A failure in this second attempt is not caught and reaches the caller.
            path = PathUtil.GetUnityPersistentDataPath(file);
            SaveBinary(value, path);
        }
    }
		
    private static void SaveBinary(T value, string path)
    {
        // File.Create truncates an existing file, so each save replaces the whole previous value.
        using (FileStream stream = File.Create(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, value);
        }
    }
}
