/*
 * Holds string identifiers as compile-time constants, one leaderboard entry and the rest
 * achievement entries, so callers can refer to each by name instead of repeating the literal.
 * Because each is a const, C# copies its value into every calling assembly when that assembly is
 * compiled.
 */
using UnityEngine;

/// <summary>
/// The class is static and holds only constants, so it is never instantiated, and a changed value
/// reaches referencing code only once that code is rebuilt.
/// </summary>
public static class GooglePlayConstants
{
    public const string achievement_cant_touch_this = "<ACHIEVEMENT_ID_CANT_TOUCH_THIS>";
    public const string achievement_top_star_chaser = "<ACHIEVEMENT_ID_TOP_STAR_CHASER>";

    public const string achievement_lobsta_fo_life = "<ACHIEVEMENT_ID_LOBSTA_FO_LIFE>";
    public const string achievement_sliced_and_diced = "<ACHIEVEMENT_ID_SLICED_AND_DICED>";

    public const string achievement_stomp_master = "<ACHIEVEMENT_ID_STOMP_MASTER>";
    public const string achievement_bulldozer = "<ACHIEVEMENT_ID_BULLDOZER>";

    public const string achievement_super_star_chaser = "<ACHIEVEMENT_ID_SUPER_STAR_CHASER>";
    public const string achievement_brave_as_a_lion = "<ACHIEVEMENT_ID_BRAVE_AS_A_LION>";

    public const string achievement_unstoppable = "<ACHIEVEMENT_ID_UNSTOPPABLE>";
    public const string achievement_lightning_reflexes = "<ACHIEVEMENT_ID_LIGHTNING_REFLEXES>";

    public const string achievement_pain_is_fun = "<ACHIEVEMENT_ID_PAIN_IS_FUN>";
    public const string achievement_you_got_talent = "<ACHIEVEMENT_ID_YOU_GOT_TALENT>";

    public const string achievement_welcome_star_chaser = "<ACHIEVEMENT_ID_WELCOME_STAR_CHASER>";
    public const string achievement_ready_for_adventure = "<ACHIEVEMENT_ID_READY_FOR_ADVENTURE>";

    public const string achievement_true_star_chaser = "<ACHIEVEMENT_ID_TRUE_STAR_CHASER>";
    public const string achievement_adventurer = "<ACHIEVEMENT_ID_ADVENTURER>";

    /// <summary>
    /// This is the only entry with the leaderboard prefix; the order of const declarations has no
    /// effect in C#.
    /// </summary>
    public const string leaderboard_high_scores = "<LEADERBOARD_ID_HIGH_SCORES>";
    public const string achievement_storm_trooper = "<ACHIEVEMENT_ID_STORM_TROOPER>";
    public const string achievement_resilient = "<ACHIEVEMENT_ID_RESILIENT>";
    public const string achievement_born_to_fly = "<ACHIEVEMENT_ID_BORN_TO_FLY>";
    public const string achievement_rider = "<ACHIEVEMENT_ID_RIDER>";
    public const string achievement_star_digger = "<ACHIEVEMENT_ID_STAR_DIGGER>";
}
