// Stand-in for the community NotificationCenter script: observers register for a notification name,
// and posting it calls the method of that name on each of them.
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    internal static NotificationCenter defaultCenter;
    readonly Dictionary<string, List<MonoBehaviour>> observers = new Dictionary<string, List<MonoBehaviour>>();

    public static NotificationCenter DefaultCenter => defaultCenter ?? (defaultCenter = new NotificationCenter());

    public void AddObserver(MonoBehaviour observer, string name)
    {
        if (!observers.TryGetValue(name, out List<MonoBehaviour> list))
            observers[name] = list = new List<MonoBehaviour>();
        if (!list.Contains(observer)) list.Add(observer);
    }

    public void PostNotification(string name)
    {
        if (!observers.TryGetValue(name, out List<MonoBehaviour> list)) return;
        foreach (MonoBehaviour observer in list.ToArray())
        {
            if (observer != null) observer.Send(name);
        }
    }
}
