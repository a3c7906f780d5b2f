using System;
using System.Reflection;
using UnityEngine;

// Marks a static void method that builds the scene of this name (the stand-in for a Unity scene file).
[AttributeUsage(AttributeTargets.Method)]
public class SceneAttribute : Attribute
{
    public readonly string name;
    public SceneAttribute(string name) { this.name = name; }
}

// Marks a static method returning the root of the prefab loaded from Resources at this path.
[AttributeUsage(AttributeTargets.Method)]
public class PrefabAttribute : Attribute
{
    public readonly string path;
    public PrefabAttribute(string path) { this.path = path; }
}

public static class Tables
{
    // registers every [Scene] and [Prefab] method of this assembly with the host
    public static void Register()
    {
        foreach (var type in typeof(Tables).Assembly.GetTypes())
            foreach (var m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var scene = m.GetCustomAttribute<SceneAttribute>();
                if (scene != null) Host.RegisterScene(scene.name, (Action)Delegate.CreateDelegate(typeof(Action), m));
                var prefab = m.GetCustomAttribute<PrefabAttribute>();
                if (prefab != null) Host.RegisterPrefab(prefab.path, (Func<GameObject>)Delegate.CreateDelegate(typeof(Func<GameObject>), m));
            }
    }
}
