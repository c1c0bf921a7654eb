/*
 * Holds the tint colour for light rays.
 */
using UnityEngine;

public class LightRayManager : MonoBehaviour
{
    public Color tint;
}
