/// <summary>
/// This enum describes all possible actions that can be triggered from overall game flow in the Game class
/// Some trigger events will invoke this enumeration and pass it up through the chain of Game-->LevelScore-->Menu
///		for actions to be handled each each MenuPage. For example, a popup might be displayed in MenuStore if the user
///		tries starting a level with not enough star to complete the level. Some trigger events (such as IntroPlayed,
///		CompleteLevel and QuitLevel) are to trigger runtime game events or changes.
/// </summary>
public enum GameFlowAction {
    /// <summary>
    /// PlayedIntro is the member the summary refers to as IntroPlayed.
    /// </summary>
    PlayedIntro,
    CompleteLevel,
    QuitLevel,
    ReplayLevel,
    StartLevel,
    /// <summary>
    /// From EnterMenu to ExitObjectives, members come in Enter and Exit pairs.
    /// </summary>
    EnterMenu,
    ExitMenu,
    RateGame,
    EnterFriends,
    ExitFriends,
    EnterStore,
    ExitStore,
    EnterHelp,
    ExitHelp,
    EnterCharacterWindow,
    ExitCharacterWindow,
    EnterObjectives,
    ExitObjectives,
    PauseGame,
    ResumeGame,
    RestoreGame
}
