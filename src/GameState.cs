/*
 * Adds to the star and score totals, measures time from Awake, and answers objective queries. Each
 * query takes the first entry in levelObjectives whose level ID matches and whose type's enum name
 * equals the given name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The running game's counts and the per-level data that the scene sets.
/// </summary>
public class GameState : MonoBehaviour
{
    public CharacterMotor playerMotor;
    public bool gameStarted;
    public int activeLevelID;
    public PlayStats playStats;
    public int stars;
    public int score;

    /// <summary>
    /// Completions per level, indexed by level ID.
    /// </summary>
    public int[] levelCompletedCounts;
    public List<LevelObjective> levelObjectives;

    private float startTime;

    void Awake()
    {
        // Taken at Awake, so elapsed time runs from activation rather than from when the component
        // was added.
        startTime = Time.time;
    }

    public void AddStar(int count)
    {
        stars += count;
    }

    public void AddScore(int points)
    {
        score += points;
    }

    public float GetGameElapsedTime()
    {
        return Time.time - startTime;
    }

    public bool HasLevelObjective(int levelID, string name)
    {
        return FindObjective(levelID, name) != null;
    }

    public bool IsLevelObjectiveComplete(int levelID, string name)
    {
        LevelObjective objective = FindObjective(levelID, name);
        // An objective the level lacks counts as not complete instead of failing.
        return objective != null && objective.complete;
    }

    public int GetLevelCompletedCount(int levelID)
    {
        // IDs at or past the array's end give 0; a negative ID throws IndexOutOfRangeException.
        return levelID < levelCompletedCounts.Length ? levelCompletedCounts[levelID] : 0;
    }

    private LevelObjective FindObjective(int levelID, string name)
    {
        // The name is compared with the enum's text exactly. DemoScene's objective has level ID 0
        // and type stars, so HasLevelObjective(0, "stars") is true and HasLevelObjective(0,
        // "Stars") is false.
        return levelObjectives.Find(o => o.levelID == levelID && o.type.ToString() == name);
    }
}
