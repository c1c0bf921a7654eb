/// <summary>
/// One objective of a level; its name is its type's name.
/// </summary>
[System.Serializable]
public class LevelObjective
{
    public int levelID;
    public ObjectiveType type;
    public bool complete;
}
