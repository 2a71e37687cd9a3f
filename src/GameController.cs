using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The round: it starts on the first key or touch, finishes when the main player dies and goes on
/// with Continue.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public float arenaSize = 1000;
    public UnityEvent onGameStart = new UnityEvent();
    public UnityEvent<bool> onGameFinish = new UnityEvent<bool>();
    public UnityEvent onGameContinue = new UnityEvent();
    public List<PlayerController> AllPlayers { get; } = new List<PlayerController>();
    public bool IsRunning { get; private set; }
    bool started;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (!started && Input.anyKeyDown)
        {
            started = true;
            IsRunning = true;
            onGameStart.Invoke();
        }
    }

    public void Finish()
    {
        IsRunning = false;
        onGameFinish.Invoke(false);
    }

    /// <summary>
    /// Revives the main player where it stopped, with a new trail.
    /// </summary>
    public void Continue()
    {
        var player = PlayerController.Main;
        player.isDead = false;
        player.gameObject.SetActive(true);
        player.IslandBuilder.Restart();
        IsRunning = true;
        onGameContinue.Invoke();
    }
}
