/*
 * Lightning on or off, its frequency range and what it strikes.
 */
using UnityEngine;

public class LightningAnimator : MonoBehaviour
{
    public bool lightningActive;
    public Vector2 frequencyMinMax;
    public Transform[] strikeObjects;
}
