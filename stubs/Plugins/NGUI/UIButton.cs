// Stand-in for NGUI's UIButton and EventDelegate: the methods the inspector joins to a button's onClick, or that code adds to a
// list of delegates, are called on a tap or a change.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    private Callback _callback;

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        list.Add(new EventDelegate { _callback = callback });
    }

    public void Execute()
    {
        if (_callback != null)
        {
            _callback();
            return;
        }
        MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method.Invoke(target, null);
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        foreach (EventDelegate d in onClick) d.Execute();
    }
}
