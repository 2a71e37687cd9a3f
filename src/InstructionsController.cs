/*
 * Singleton for the instructions canvas: it is enabled in Awake and disabled when the game
 * controller raises onGameStart or when Hide is called, and its listener is removed on destroy.
 */
using UnityEngine;

public class InstructionsController : MonoBehaviour {
    public static InstructionsController Instance;

    void Awake() {
        Instance = this;
        CanvasHelper.Enable(gameObject);
    }

    void Start() {
        GameController.Instance.onGameStart.AddListener(OnGameStart);
    }

    void OnGameStart() {
        Hide();
    }

    public void Hide() {
        CanvasHelper.Disable(gameObject);
    }

    void OnDestroy() {
        if (GameController.Instance != null) {
            GameController.Instance.onGameStart.RemoveListener(OnGameStart);
        }
    }
}
