/*
 * Has no members of its own.
 */
using UnityEngine;

public class PowerUpManager : MonoBehaviour
{
}
