/*
 * Each frame, holds this object 100 units straight above the main player's car, and skips frames
 * without a player.
 */
using UnityEngine;

public class MinimapCamera : MonoBehaviour
{
    private void Update()
    {
        var player = MainPlayerController.Instance;
        if (player == null)
        {
            return;
        }

        var carTransform = player.Car.transform;
        transform.position = carTransform.position + (Vector3.up * 100);
    }
}
