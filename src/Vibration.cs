using System.Runtime.InteropServices;
using UnityEngine;

public class Vibration : MonoBehaviour
{
#if UNITY_IOS
    [DllImport("__Internal")]
    private static extern float VibrateDefault();

    [DllImport("__Internal")]
    private static extern float VibrateImpactLight();

    [DllImport("__Internal")]
    private static extern float VibrateImpactMedium();

    [DllImport("__Internal")]
    private static extern float VibrateImpactHeavy();

    [DllImport("__Internal")]
    private static extern float VibrateWarning();

    [DllImport("__Internal")]
    private static extern float VibrateError();

    [DllImport("__Internal")]
    private static extern float VibrateSuccess();
#endif

    public static Vibration Instance;
    public static bool Enabled
    {
        get => UserPreferences.GetBool("vibration_enabled", true);
        set => UserPreferences.SetBool("vibration_enabled", value);
    }    

    private static void Init()
    {
        if (Instance != null)
            return;

        var go = new GameObject("Vibration");
        Instance = go.AddComponent<Vibration>();
    }

    public static void Default()
    {
        Init();

        if (!Enabled)
            return;

#if UNITY_IOS && !UNITY_EDITOR
        VibrateDefault();
#elif UNITY_ANDROID && !UNITY_EDITOR
        Handheld.Vibrate();
#endif
    }

    public static void ImpactLight()
    {
        Init();

        if (!Enabled)
            return;

#if UNITY_IOS && !UNITY_EDITOR
        VibrateImpactLight();
#elif UNITY_ANDROID && !UNITY_EDITOR
        Handheld.Vibrate();
#endif
    }

    public static void ImpactMedium()
    {
        Init();

        if (!Enabled)
            return;

#if UNITY_IOS && !UNITY_EDITOR
        VibrateImpactMedium();
#elif UNITY_ANDROID && !UNITY_EDITOR
        Handheld.Vibrate();
#endif
    }

    public static void ImpactHeavy()
    {
        Init();

        if (!Enabled)
            return;

#if UNITY_IOS && !UNITY_EDITOR
        VibrateImpactHeavy();
#elif UNITY_ANDROID && !UNITY_EDITOR
        Handheld.Vibrate();
#endif
    }

    public static void Success()
    {
        Init();

        if (!Enabled)
            return;

#if UNITY_IOS && !UNITY_EDITOR
        VibrateSuccess();
#elif UNITY_ANDROID && !UNITY_EDITOR
        Handheld.Vibrate();
#endif
    }

    public static void Warning()
    {
        Init();

        if (!Enabled)
            return;

#if UNITY_IOS && !UNITY_EDITOR
        VibrateWarning();
#elif UNITY_ANDROID && !UNITY_EDITOR
        Handheld.Vibrate();
#endif
    }

    public static void Error()
    {
        Init();

        if (!Enabled)
            return;

#if UNITY_IOS && !UNITY_EDITOR
        VibrateError();
#elif UNITY_ANDROID && !UNITY_EDITOR
        Handheld.Vibrate();
#endif
    }
}
