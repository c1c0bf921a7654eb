/*
 * Holds the game's event triggers, each with its own events.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    public List<GameEventTrigger> gameEventTriggers;
}
