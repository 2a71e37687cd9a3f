using System.Threading.Tasks;
using Firebase;
using UnityEngine;

/// <summary>
/// Kept across scenes. firebaseReady is set once Firebase answers that its dependencies are available.
/// </summary>
public class MainManager : MonoBehaviour
{
    public static MainManager Instance;
    public static float FixedDeltaTime => Time.fixedDeltaTime;
    [System.NonSerialized] public bool firebaseReady;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            if (task.Result == DependencyStatus.Available) firebaseReady = true;
            else Debug.LogError("Firebase dependencies are not available: " + task.Result);
        }, TaskContinuationOptions.ExecuteSynchronously);
    }
}
