using UnityEngine;

public class IntroController : MonoBehaviour {
    void Update() {
        // Polled every frame; moves to the Menu scene once Firebase is ready.
        if (MainManager.Instance.firebaseReady) {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        }
    }
}
