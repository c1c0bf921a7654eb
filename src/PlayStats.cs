/*
 * Play statistics; the highest streak is an ObscuredUShort, so 0 to 65535.
 */
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class PlayStats
{
    public ObscuredUShort highestStreak;
}
