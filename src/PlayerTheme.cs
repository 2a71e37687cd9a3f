/*
 * One selectable look: a name, a colour for car and island, and a UI colour.
 */
using UnityEngine;

[System.Serializable]
public class PlayerTheme
{
    public string name;
    public Color color;
    public Color uiColor;
}
