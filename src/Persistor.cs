using System.IO;
using UnityEngine;

/// <summary>
/// Keeps objects as JSON files under Application.persistentDataPath, one file a key.
/// </summary>
public static class Persistor
{
    static string PathFor(string key) => Path.Combine(Application.persistentDataPath, key + ".json");

    public static void Persist(string key, object obj)
    {
        File.WriteAllText(PathFor(key), JsonUtility.ToJson(obj));
    }

    /// <summary>
    /// Null when nothing is stored under the key.
    /// </summary>
    public static T Restore<T>(string key) where T : class
    {
        var path = PathFor(key);
        return File.Exists(path) ? JsonUtility.FromJson<T>(File.ReadAllText(path)) : null;
    }

    public static void Delete(string key)
    {
        File.Delete(PathFor(key));
    }
}
