/*
 * Binds the name field and best-score label to the player's stored values and writes every edit
 * back at once. StartGame fills in a guest name if blank, saves preferences, then loads the Game
 * scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public TMP_InputField nameField;
    public TextMeshProUGUI bestLabel;

    private void Start()
    {
        nameField.text = MainPlayerController.PlayerName;
        nameField.placeholder.GetComponent<TextMeshProUGUI>().text = "Guest";
        nameField.onValueChanged.AddListener(OnNameChanged);

        var value = MainPlayerController.BestFillPercent;
        bestLabel.text = $"BEST: {value.ToPercentString()}";
    }

    public void ClearName()
    {
        nameField.text = "";
    }

    private void OnNameChanged(string text)
    {
        MainPlayerController.PlayerName = text;
    }

    public void StartGame()
    {
        // Because edits write straight through, clearing the field leaves the name empty, and a
        // guest name is generated here.
        if (string.IsNullOrEmpty(MainPlayerController.PlayerName))
        {
            MainPlayerController.PlayerName = UsernameGenerator.GenerateGuest();
        }

        UserPreferences.Save();

        SceneManager.LoadScene("Game");
    }
}
