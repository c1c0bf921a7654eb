/*
 * One sky setting, holding its fog colour.
 */
using UnityEngine;

[System.Serializable]
public class SkyAndFog
{
    public Color fogColor;
}
