// Replacement for the NotificationCenter plugin: observers are added for a notification name, and a posted
// name is delivered to each of them by SendMessage.
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    static NotificationCenter defaultCenter;
    public static NotificationCenter DefaultCenter { get { return defaultCenter ?? (defaultCenter = new NotificationCenter()); } }

    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        if (!observers.TryGetValue(name, out List<Component> list)) observers[name] = list = new List<Component>();
        if (!list.Contains(observer)) list.Add(observer);
    }
    public void PostNotification(Component sender, string name)
    {
        if (!observers.TryGetValue(name, out List<Component> list)) return;
        list.RemoveAll(o => o == null);
        foreach (Component o in list.ToArray()) o.SendMessage(name, sender);
    }
}
