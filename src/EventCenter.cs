using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// 事件中心. Listeners are kept by event name; sending calls every listener of that name in the
/// order they were added, and a name with no listener does nothing.
/// </summary>
public class EventCenter : BaseManager<EventCenter>
{
    private Dictionary<string, UnityAction<object>> eventDic = new Dictionary<string, UnityAction<object>>();

    public void AddEventListener(string name, UnityAction<object> action)
    {
        if (eventDic.ContainsKey(name))
        {
            eventDic[name] += action;
        }
        else
        {
            eventDic.Add(name, action);
        }
    }

    public void RemoveEventListener(string name, UnityAction<object> action)
    {
        if (eventDic.ContainsKey(name))
        {
            eventDic[name] -= action;
        }
    }

    public void SendMessage(string name, object info = null)
    {
        if (eventDic.ContainsKey(name))
        {
            eventDic[name]?.Invoke(info);
        }
    }
}
