using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows each message for its duration. There is no renderer: the text goes through Debug.Log.
/// </summary>
public class GameMessageManager : MonoBehaviour
{
    private Dictionary<GameMessage, float> shownUntil = new Dictionary<GameMessage, float>();

    public void DisplayMessage(GameMessage message)
    {
        shownUntil[message] = Time.time + message.duration;
        Debug.Log("message " + message.text);
    }

    public bool IsMessageInUse(GameMessage message)
    {
        float until;
        return shownUntil.TryGetValue(message, out until) && Time.time < until;
    }
}
