/// <summary>
/// Lays props from its bank every nth module, n between the minimum and the maximum.
/// </summary>
public class PropManager : WorldItemManager
{
    public int everyNthModuleMin;
    public int everyNthModuleMax;
}
