using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// Shared set-up for the tests: a fresh engine world, a fresh PlayerPrefs folder, and the game's
// static instances (SaveManager.Instance, RoboGameManager.instance, ...) cleared as a new run has them.
public static class World
{
    public static void Reset(int scene = 0, string sceneName = null)
    {
        Host.Reset();
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Host.PrefsFolder = folder;
        Host.SetScene(scene, sceneName);
        foreach (Type type in typeof(SaveManager).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) && !field.IsInitOnly && !field.IsLiteral)
                    field.SetValue(null, null);
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (typeof(UnityEngine.Object).IsAssignableFrom(property.PropertyType) && property.SetMethod != null)
                    property.SetValue(null, null);
        }
    }

    // A live object holding T, as a scene would hold it (Awake and OnEnable run at once).
    public static T Add<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }

    // Sets a serialized field (private ones too) as the scene file would.
    public static void Set(object target, string field, object value)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null) { info.SetValue(target, value); return; }
        }
        throw new ArgumentException(field);
    }
}
