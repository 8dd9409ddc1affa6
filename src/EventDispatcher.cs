using System;
using System.Collections.Generic;
using UnityEngine;
using Listener = System.Collections.Generic.KeyValuePair<UnityEngine.MonoBehaviour, System.Action<UnityEngine.Component, object>>;

/// <summary>
/// One event bus for the whole game. A listener belongs to the MonoBehaviour that registered it:
/// once that component is destroyed the listener is dropped instead of called.
/// </summary>
public static class EventDispatcher
{
    private static readonly Dictionary<EventIDPlayer, List<Listener>> listeners = new Dictionary<EventIDPlayer, List<Listener>>();

    public static void RegisterListener(this MonoBehaviour owner, EventIDPlayer eventID, Action<Component, object> callback)
    {
        List<Listener> list;
        if (!listeners.TryGetValue(eventID, out list))
        {
            list = new List<Listener>();
            listeners.Add(eventID, list);
        }
        list.Add(new Listener(owner, callback));
    }

    /// <summary>
    /// Calls every live listener of eventID with the sender and param, in the order they
    /// registered. A listener registered during the call waits for the next post.
    /// </summary>
    public static void PostEvent(this MonoBehaviour sender, EventIDPlayer eventID, object param = null)
    {
        List<Listener> list;
        if (!listeners.TryGetValue(eventID, out list))
        {
            return;
        }
        list.RemoveAll(l => l.Key == null);
        foreach (Listener listener in list.ToArray())
        {
            if (listener.Key != null)
            {
                listener.Value(sender, param);
            }
        }
    }
}
