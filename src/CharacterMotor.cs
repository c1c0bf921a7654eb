/*
 * The player's component, through which LevelBuilder finds the player's position; lanes default to
 * 2.4 units apart.
 */
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public float laneWidth = 2.4f;
}
