/*
 * Steps through the theme list with buttons or arrow keys, stores the index in
 * MainPlayerController, and after each change recolors the preview model and updates the label.
 * Buttons hide at each end of the list, and each arrow key works only while its button is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MenuThemeSelector : MonoBehaviour
{
    public Transform model;
    public Button leftButton;
    public Button rightButton;
    public TextMeshProUGUI nameLabel;
    public Image labelBackground;

    public int ThemeIndex { get => MainPlayerController.ThemeIndex; set => MainPlayerController.ThemeIndex = value; }
    public PlayerTheme[] Themes => ThemesManager.Instance.themes;
    public PlayerTheme CurrentTheme => Themes[ThemeIndex];

    private void Update()
    {
        if (rightButton.gameObject.activeSelf && Input.GetKeyDown(KeyCode.RightArrow))
        {
            Next();
        }
        else if (leftButton.gameObject.activeSelf && Input.GetKeyDown(KeyCode.LeftArrow))
        {
            Previous();
        }
    }

    public void Next()
    {
        ThemeIndex++;
        OnThemeChange();
    }

    public void Previous()
    {
        ThemeIndex--;
        OnThemeChange();
    }

    private void Start()
    {
        OnThemeChange();
    }

    private void UpdateButtons()
    {
        leftButton.gameObject.SetActive(ThemeIndex >= 1);
        // With three themes, index 1 shows both buttons, while index 2 hides the right one because
        // 2 exceeds 3-2.
        rightButton.gameObject.SetActive(ThemeIndex <= Themes.Length - 2);
    }

    private void OnThemeChange()
    {
        var theme = CurrentTheme;

        Car.ApplyColor(model, theme.color);

        nameLabel.text = theme.name;
        labelBackground.color = theme.uiColor;

        UpdateButtons();
    }
}
