/// <summary>
/// Game-wide settings. The bundle address points at this machine; nothing is downloaded.
/// </summary>
public class GameParameters
{
    public static readonly GameParameters Instance = new GameParameters();

    public int musicVersion = 1;
    public string assetBundleBaseUrl = "http://localhost/bundles/";
}
