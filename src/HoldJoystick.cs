/*
 * Turns held left or right input into steering for the main car. Input comes from the on-screen
 * buttons or the arrow and A/D keys. Each physics step adds to Car.Main.targetRotation. Awake
 * publishes the instance through the static Instance field. Start subscribes to the game start
 * event, which enables this object's canvas. OnDestroy removes that listener.
 */
using UnityEngine;

public class HoldJoystick : JoystickController
{
    public float rotationIncrease = 270;
    public static HoldJoystick Instance;
    public HoldJoystickButton leftButton;
    public HoldJoystickButton rightButton;
    float direction;

    public override string Id
    {
        get
        {
            return "hold";
        }
    }
    Canvas canvas;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
        canvas = GetComponent<Canvas>();
    }

    protected override void Start()
    {
        base.Start();
		GameController.Instance.onGameStart.AddListener(OnGameStart);    
    }

    void OnGameStart()
    {
        CanvasHelper.Enable(gameObject);
    }

    protected virtual void FixedUpdate()
    {
        var left = leftButton.isPressed || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A);
        var right = rightButton.isPressed || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D);

        // Any steering input hides the instructions.
        if(left || right) HideInstructions();

        // Holding both sides cancels out, giving the same result as holding neither.
        if(left && right)
        {
            direction = 0;
        }
        else if(left)
        {
            direction = -1;
        }
        else if(right)
        {
            direction = +1;
        }
        else
        {
            direction = 0;
        }

        // Scaled by the fixed step, so the turn rate is rotationIncrease per second. For example,
        // if FixedDeltaTime is 0.02, holding right adds 270 × 0.02 = 5.4 each step.
        Car.Main.targetRotation += (direction * rotationIncrease) * MainManager.FixedDeltaTime;
    }

    void OnDestroy()
    {
		GameController.Instance.onGameStart.RemoveListener(OnGameStart);    
    }
}
