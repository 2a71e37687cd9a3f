/*
 * Turns the Canvas on an object on or off; an object without a Canvas makes either call throw.
 */
using UnityEngine;

public static class CanvasHelper
{
    public static void Enable(GameObject gameObject)
    {
        gameObject.GetComponent<Canvas>().enabled = true;
    }

    public static void Disable(GameObject gameObject)
    {
        gameObject.GetComponent<Canvas>().enabled = false;
    }
}
