/*
 * Base for on-screen joystick overlays. In Awake, a subclass whose Id does not match the
 * configured joystick destroys itself. The one that matches starts with instructions shown,
 * deactivates when the game finishes and reactivates on continue. Derived classes toggle the
 * instruction animation through ShowInstructions and HideInstructions.
 */
using UnityEngine;

public abstract class JoystickController : MonoBehaviour
{
    private Animator animator;
    private bool instructions;

    public abstract string Id { get; }

    protected virtual void Awake()
    {
        // Derived classes overriding Awake should call this first; on a mismatch it returns before
        // assigning the animator.
        if (GameConfiguration.JoystickId != Id)
        {
            Destroy(gameObject);
            return;
        }

        // This flag mirrors the animator's Instructions bool, so Show and Hide skip SetBool calls
        // that would change nothing.
        instructions = true;
        animator = GetComponent<Animator>();
        animator.SetBool("Instructions", true);

        CanvasHelper.Enable(gameObject);
    }

    protected virtual void Start()
    {
        GameController.Instance.onGameStart.AddListener(OnGameStart);
        GameController.Instance.onGameFinish.AddListener(OnGameFinish);
        GameController.Instance.onGameContinue.AddListener(OnGameContinue);
    }

    private void OnGameFinish(bool success)
    {
        gameObject.SetActive(false);
    }

    private void OnGameContinue()
    {
        gameObject.SetActive(true);
    }

    protected void ShowInstructions()
    {
        if (instructions)
        {
            return;
        }

        instructions = true;
        animator.SetBool("Instructions", instructions);
    }

    protected void HideInstructions()
    {
        if (!instructions)
        {
            return;
        }

        instructions = false;
        animator.SetBool("Instructions", instructions);
    }

    private void OnGameStart()
    {
    }

    private void OnDestroy()
    {
        // The game controller may already be gone during teardown, so listeners are removed only
        // if it still exists.
        if (GameController.Instance != null)
        {
            GameController.Instance.onGameStart.RemoveListener(OnGameStart);
            GameController.Instance.onGameFinish.RemoveListener(OnGameFinish);
            GameController.Instance.onGameContinue.RemoveListener(OnGameContinue);
        }
    }
}
