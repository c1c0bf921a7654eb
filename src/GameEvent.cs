/// <summary>
/// One event: its type and an input value held as text.
/// </summary>
[System.Serializable]
public class GameEvent
{
    public GameEventType type;
    public string inputValue;
}
