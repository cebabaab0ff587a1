using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Posts a notification by name: each observer of that name gets the method of the same name called
/// (through SendMessage, so it may be private and may take the Notification or nothing).
/// </summary>
public class NotificationCenter : MonoBehaviour
{
    static NotificationCenter defaultCenter;

    Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                GameObject root = new GameObject();
                root.name = "Default Notification Center";
                DontDestroyOnLoad(root);
                defaultCenter = root.AddComponent<NotificationCenter>();
            }
            return defaultCenter;
        }
    }

    public void AddObserver(Component observer, string name)
    {
        List<Component> observers;
        if (!notifications.TryGetValue(name, out observers))
        {
            observers = new List<Component>();
            notifications[name] = observers;
        }
        if (!observers.Contains(observer)) observers.Add(observer);
    }

    public void RemoveObserver(Component observer, string name)
    {
        List<Component> observers;
        if (notifications.TryGetValue(name, out observers)) observers.Remove(observer);
    }

    public void PostNotification(Component aSender, string aName)
    {
        PostNotification(aSender, aName, null);
    }

    public void PostNotification(Component aSender, string aName, Hashtable aData)
    {
        List<Component> observers;
        if (!notifications.TryGetValue(aName, out observers)) return;
        Notification notification = new Notification(aSender, aName, aData);
        // Destroyed observers are dropped; the copy lets an observer add or remove observers.
        observers.RemoveAll(observer => observer == null);
        foreach (Component observer in observers.ToArray())
        {
            if (observer != null) observer.SendMessage(aName, notification, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class Notification
{
    public Component sender;
    public string name;
    public Hashtable data;

    public Notification(Component aSender, string aName, Hashtable aData)
    {
        sender = aSender;
        name = aName;
        data = aData;
    }
}
