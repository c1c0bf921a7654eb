/// <summary>
/// Fires its game events when the trigger reaches triggerValue; value holds the same as text.
/// </summary>
[System.Serializable]
public class GameEventTrigger
{
    public GameTriggerType trigger;
    public int triggerValue;
    public string value;
    public GameEvent[] gameEvents;
}
