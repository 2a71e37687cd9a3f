/*
 * Keeps typed key/value preferences in memory on one component that survives scene loads, and
 * writes them through Persistor under a single key. Awake makes the first instance the static
 * singleton, destroys later copies and restores saved data. The static Set, Get, Contains and
 * Delete calls work on that instance's five typed lists, so Awake must have run before any of
 * them. Changes reach storage only on Save, when the app loses focus, or on quit, while DeleteAll
 * also removes the stored record at once. Each value type has its own list, so one key can hold a
 * bool and an int at the same time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UserPreferences : MonoBehaviour
{
    [Serializable]
    private class UserPreferencesItem<T>
    {
        public string key;
        public T value;
    }

    /// <summary>
    /// These closed subclasses give each list in the data class a non-generic element type.
    /// </summary>
    [Serializable]
    private class UserPreferencesItemBool : UserPreferencesItem<bool>
    {

    }

    [Serializable]
    private class UserPreferencesItemInt : UserPreferencesItem<int>
    {
    }

    [Serializable]
    private class UserPreferencesItemFloat : UserPreferencesItem<float>
    {
    }

    [Serializable]
    private class UserPreferencesItemLong : UserPreferencesItem<long>
    {
    }

    [Serializable]
    private class UserPreferencesItemString : UserPreferencesItem<string>
    {
    }

    /// <summary>
    /// This is the whole persisted record: one list per value type, each kept to at most one entry
    /// per key by the Set methods.
    /// </summary>
    [Serializable]
    private class UserPreferencesData
    {
        public List<UserPreferencesItemBool> booleans = new List<UserPreferencesItemBool>();
        public List<UserPreferencesItemInt> integers = new List<UserPreferencesItemInt>();
        public List<UserPreferencesItemFloat> floats = new List<UserPreferencesItemFloat>();
        public List<UserPreferencesItemLong> longs = new List<UserPreferencesItemLong>();
        public List<UserPreferencesItemString> strings = new List<UserPreferencesItemString>();
    }

    /// <summary>
    /// The static methods use this without a null check, except DeleteAll, so calling them before
    /// any instance has run Awake throws a NullReferenceException.
    /// </summary>
    public static UserPreferences Instance;

    private const string DataPersistKey = "user_preferences";
    UserPreferencesData data = new UserPreferencesData();

    void Awake()
    {
        // A second copy destroys its whole GameObject, and the return stops it from running
        // Restore and replacing the live instance's data.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);

        // Restore assigns through Instance, so it must come after Instance is set.
        Restore();
    }

    #region -- Public Methods - Set & Get --

    public static void SetBool(string key, bool value)
    {
        DebugLog(string.Format("SetBool: {0} = {1}", key, value));
        // Removing before adding keeps the key unique and moves it to the end of the list. For
        // example, SetBool("sound", true) followed by SetBool("sound", false) leaves one entry
        // holding false.
        Instance.data.booleans.RemoveAll(x => x.key == key);
        Instance.data.booleans.Add(new UserPreferencesItemBool() { key = key, value = value });
    }

    public static void SetInt(string key, int value)
    {
        DebugLog(string.Format("SetInt: {0} = {1}", key, value));
        Instance.data.integers.RemoveAll(x => x.key == key);
        Instance.data.integers.Add(new UserPreferencesItemInt() { key = key, value = value });
    }

    public static void SetFloat(string key, float value)
    {
        DebugLog(string.Format("SetFloat: {0} = {1}", key, value));
        Instance.data.floats.RemoveAll(x => x.key == key);
        Instance.data.floats.Add(new UserPreferencesItemFloat() { key = key, value = value });
    }

    public static void SetLong(string key, long value)
    {
        DebugLog(string.Format("SetLong: {0} = {1}", key, value));
        Instance.data.longs.RemoveAll(x => x.key == key);
        Instance.data.longs.Add(new UserPreferencesItemLong() { key = key, value = value });
    }

    public static void SetString(string key, string value)
    {
        DebugLog(string.Format("SetString: {0} = {1}", key, value));
        Instance.data.strings.RemoveAll(x => x.key == key);
        Instance.data.strings.Add(new UserPreferencesItemString() { key = key, value = value });
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        // The default is used only when the key is absent. GetBool("music", true) returns false if
        // false was stored.
        var item = Instance.data.booleans.FirstOrDefault(x => x.key == key);
        return item != null ? item.value : defaultValue;
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        var item = Instance.data.integers.FirstOrDefault(x => x.key == key);
        return item != null ? item.value : defaultValue;
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        var item = Instance.data.floats.FirstOrDefault(x => x.key == key);
        return item != null ? item.value : defaultValue;
    }

    public static long GetLong(string key, long defaultValue = 0)
    {
        var item = Instance.data.longs.FirstOrDefault(x => x.key == key);
        return item != null ? item.value : defaultValue;
    }

    /// <summary>
    /// A stored null and a missing key both return null here, so use ContainsString to tell them
    /// apart.
    /// </summary>
    public static string GetString(string key, string defaultValue = null)
    {
        var item = Instance.data.strings.FirstOrDefault(x => x.key == key);
        return item != null ? item.value : defaultValue;
    }

    public static bool ContainsBool(string key)
    {
        return Instance.data.booleans.Any(x => x.key == key);
    }

    public static bool ContainsInt(string key)
    {
        return Instance.data.integers.Any(x => x.key == key);
    }

    public static bool ContainsFloat(string key)
    {
        return Instance.data.floats.Any(x => x.key == key);
    }

    public static bool ContainsLong(string key)
    {
        return Instance.data.longs.Any(x => x.key == key);
    }

    public static bool ContainsString(string key)
    {
        return Instance.data.strings.Any(x => x.key == key);
    }

    #endregion

    #region -- Public methods - Delete --

    public static void DeleteAll()
    {
        DebugLog("Delete all");

        // The stored record is deleted even when no instance exists yet.
        if (Instance != null)
        {
            Instance.data.booleans.Clear();
            Instance.data.integers.Clear();
            Instance.data.floats.Clear();
            Instance.data.longs.Clear();
            Instance.data.strings.Clear();
        }

        Persistor.Delete(DataPersistKey);
    }

    /// <summary>
    /// The Delete methods change only memory, so the stored copy keeps the key until the next
    /// persist.
    /// </summary>
    public static void DeleteBool(string key)
    {
        DebugLog(string.Format("DeleteBool: {0}", key));
        Instance.data.booleans.RemoveAll(x => x.key == key);
    }

    public static void DeleteInt(string key)
    {
        DebugLog(string.Format("DeleteInt: {0}", key));
        Instance.data.integers.RemoveAll(x => x.key == key);
    }

    public static void DeleteFloat(string key)
    {
        DebugLog(string.Format("DeleteFloat: {0}", key));
        Instance.data.floats.RemoveAll(x => x.key == key);
    }

    public static void DeleteLong(string key)
    {
        DebugLog(string.Format("DeleteLong: {0}", key));
        Instance.data.longs.RemoveAll(x => x.key == key);
    }

    public static void DeleteString(string key)
    {
        DebugLog(string.Format("DeleteString: {0}", key));
        Instance.data.strings.RemoveAll(x => x.key == key);
    }

    #endregion

    #region -- Public Methods - Save & Restore --

    public static void Save()
    {
        DebugLog("Save");
        Instance.PersistData();
    }


    /// <summary>
    /// Load persisted data.
    /// </summary>
    private static void Restore()
    {
        DebugLog("Restore");
        // An empty record is used whenever the restore returns null.
        Instance.data = Persistor.Restore<UserPreferencesData>(DataPersistKey) ?? new UserPreferencesData();
    }

    /// <summary>
    /// Persist data.
    /// </summary>
    private void PersistData()
    {
        DebugLog("Persist data");
        Persistor.Persist(DataPersistKey, Instance.data);
    }

    #endregion

    #region -- Private Methods --

    private static void DebugLog(string text)
    {
    }

    #endregion

    #region -- Unity events --

    void OnApplicationFocus(bool isFocused)
    {
        // Saving happens only when focus is lost, not when it returns.
        if (!isFocused)
            PersistData();
    }

    void OnApplicationQuit()
    {
        // Quitting persists too, covering exits that never lose focus first.
        PersistData();
    }

    #endregion
}
