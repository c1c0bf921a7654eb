/// <summary>
/// Lists five objective kinds; implicit values run zero to four.
/// </summary>
public enum ObjectiveType {
    stars,
    distance, 
    time,
    spawns,
    takedowns
}
