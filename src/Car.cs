/*
 * Drives a car straight along its heading each fixed step while the round runs, and colours every
 * renderer under a model.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    public static Car Main => PlayerController.Main.Car;
    public float speed = 100;
    public float targetRotation;

    /// <summary>
    /// While the round runs, turns to targetRotation (degrees) and drives forward.
    /// </summary>
    void FixedUpdate()
    {
        if (!GameController.Instance.IsRunning) return;
        transform.eulerAngles = new Vector3(0, targetRotation, 0);
        // At speed 100 and a fixed step of 0.02 s the car moves 2 units a step.
        transform.position += transform.forward * (speed * MainManager.FixedDeltaTime);
    }

    public static void ApplyColor(Transform model, Color color)
    {
        foreach (var renderer in model.GetComponentsInChildren<Renderer>()) renderer.material.color = color;
    }
}
