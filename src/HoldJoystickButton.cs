/*
 * Tracks whether a UI hold button is pressed, which HoldJoystick reads every physics step. Awake
 * attaches an EventTrigger with pointer down and pointer up entries that set isPressed and fade
 * the child image.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HoldJoystickButton : MonoBehaviour
{
    public bool isPressed;
    Image image;
    EventTrigger trigger;
    UniqueAnimations animations;

    void Awake()
    {
        animations = UniqueAnimations.Create(gameObject);
        image = GetComponentInChildren<Image>();
        trigger = gameObject.AddComponent<EventTrigger>();

        var downEntry = new EventTrigger.Entry();
        downEntry.eventID = EventTriggerType.PointerDown;
        downEntry.callback.AddListener(OnDown);
        trigger.triggers.Add(downEntry);

        var upEntry = new EventTrigger.Entry();
        upEntry.eventID = EventTriggerType.PointerUp;
        upEntry.callback.AddListener(OnUp);
        trigger.triggers.Add(upEntry);

        // The highlight starts fully transparent and only appears while the button is pressed.
        image.color = image.color.WithAlpha(0);
    }

    public void OnDown(BaseEventData data)
    {
        isPressed = true;
        animations.Reset();
        // Fades in quickly, over 0.05 seconds.
        animations.Add(image.DOFade(1, 0.05f));
    }

    void OnUp(BaseEventData data)
    {
        isPressed = false;
        animations.Reset();
        // Fades out more slowly, over 0.3 seconds with cubic easing.
        animations.Add(image.DOFade(0, 0.3f).SetEase(Ease.OutCubic));
    }
}
