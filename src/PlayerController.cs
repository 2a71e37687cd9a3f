using System.Linq;
using ClipperLib;
using UnityEngine;

/// <summary>
/// One player: its island, the builder of its trail and its car, all among its children.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController Main;
    [System.NonSerialized] public bool isDead;

    public Island Island { get; private set; }
    public IslandBuilder IslandBuilder { get; private set; }
    public Car Car { get; private set; }
    public bool IsMain => Main == this;

    protected virtual void Awake()
    {
        Island = GetComponentInChildren<Island>();
        IslandBuilder = GetComponentInChildren<IslandBuilder>();
        Car = GetComponentInChildren<Car>();
        // Each island is built round its own car.
        var carPosition = Car.transform.position;
        Island.origin = new IntPoint(carPosition.x, carPosition.z);
        Island.onGrow.AddListener(OnIslandGrow);
        IslandBuilder.onIntersectSelf.AddListener(() => Kill(this));
    }

    protected virtual void Start()
    {
        GameController.Instance.AllPlayers.Add(this);
    }

    public void Kill(PlayerController killer)
    {
        // One move can cross several segments of the same trail.
        if (isDead) return;
        isDead = true;
        Debug.Log(killer.name + " killed " + name);
        gameObject.SetActive(false);
        if (IsMain) GameController.Instance.Finish();
    }

    /// <summary>
    /// Every other live player's island loses the area this island now covers.
    /// </summary>
    void OnIslandGrow(Island island)
    {
        foreach (var player in GameController.Instance.AllPlayers.Where(x => x != this && !x.isDead).ToList())
        {
            if (!player.Island.SubtractPath(island.Path)) player.Kill(this);
        }
    }
}
