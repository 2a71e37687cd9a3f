/*
 * Holds the player themes and makes the latest instance reachable through Instance, where the
 * stored theme index picks from its array.
 */
using UnityEngine;

public class ThemesManager : MonoBehaviour
{
    public static ThemesManager Instance;

    /// <summary>
    /// A stored theme index must stay below themes.Length, four here, or the lookup in
    /// MainPlayerController.Start throws.
    /// </summary>
    public PlayerTheme[] themes =
    {
        new PlayerTheme { name = "Coral", color = new Color(1f, 0.45f, 0.35f), uiColor = new Color(0.8f, 0.3f, 0.2f) },
        new PlayerTheme { name = "Ocean", color = new Color(0.2f, 0.55f, 1f), uiColor = new Color(0.1f, 0.35f, 0.75f) },
        new PlayerTheme { name = "Lime", color = new Color(0.55f, 0.9f, 0.25f), uiColor = new Color(0.35f, 0.65f, 0.1f) },
        new PlayerTheme { name = "Violet", color = new Color(0.65f, 0.4f, 1f), uiColor = new Color(0.45f, 0.25f, 0.75f) },
    };

    void Awake()
    {
        Instance = this;
    }
}
