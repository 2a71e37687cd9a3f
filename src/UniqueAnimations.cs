using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The running tweens of one object. Reset kills them, so a new one never overlaps an old one.
/// </summary>
public class UniqueAnimations : MonoBehaviour
{
    readonly List<Tween> tweens = new List<Tween>();

    public static UniqueAnimations Create(GameObject gameObject) => gameObject.AddComponent<UniqueAnimations>();

    public void Add(Tween tween)
    {
        tweens.Add(tween);
    }

    public void Reset()
    {
        foreach (var tween in tweens) tween.Kill();
        tweens.Clear();
    }
}
