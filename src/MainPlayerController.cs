using UnityEngine;

/// <summary>
/// The player's own PlayerController. The name, theme and best fill percent live in UserPreferences,
/// since the menu has no player.
/// </summary>
public class MainPlayerController : PlayerController
{
    public static MainPlayerController Instance;

    public static string PlayerName
    {
        get => UserPreferences.GetString("player_name");
        set => UserPreferences.SetString("player_name", value);
    }

    public static int ThemeIndex
    {
        get => UserPreferences.GetInt("theme_index");
        set => UserPreferences.SetInt("theme_index", value);
    }

    public static float BestFillPercent
    {
        get => UserPreferences.GetFloat("best_fill_percent");
        set => UserPreferences.SetFloat("best_fill_percent", value);
    }

    /// <summary>
    /// The island's area over the arena's, from 0 to 100.
    /// </summary>
    public float FillPercent => 100f * Island.Area / (GameController.Instance.arenaSize * GameController.Instance.arenaSize);

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
        Main = this;
        Island.onGrow.AddListener(RaiseBestFillPercent);
    }

    protected override void Start()
    {
        base.Start();
        var theme = ThemesManager.Instance.themes[ThemeIndex];
        Car.ApplyColor(Car.transform, theme.color);
        Island.MainColor = theme.color;
    }

    void RaiseBestFillPercent(Island island)
    {
        var fillPercent = FillPercent;
        if (fillPercent > BestFillPercent) BestFillPercent = fillPercent;
    }
}
