using System.Collections.Generic;

/// <summary>
/// Where asset bundles are found, and which version of each the game holds.
/// </summary>
public static class UpdateManager
{
    public static Dictionary<string, int> assetBundleVersions = new Dictionary<string, int>();

    public static string GetAssetBundleUrl(string bundleName, int version)
    {
        return GameParameters.Instance.assetBundleBaseUrl + version + "/" + bundleName;
    }

    /// <summary>
    /// 0 for a bundle the game does not hold.
    /// </summary>
    public static int GetAssetBundleVersion(string bundleName)
    {
        int version;
        return assetBundleVersions.TryGetValue(bundleName, out version) ? version : 0;
    }
}
