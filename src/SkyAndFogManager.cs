/*
 * Holds the sky settings, the selected index into them and the fog density.
 */
using UnityEngine;

public class SkyAndFogManager : MonoBehaviour
{
    public int selectedIndex;
    public float fogDensity;
    public SkyAndFog[] skyAndFog;
}
