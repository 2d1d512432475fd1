// Stand-in for NGUI's UICamera and UIEventListener: the host's taps and drags reach the object under them as NGUI's messages and the listener's delegates.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    // Host side: a tap on the object is OnPress(true), then in a later frame OnPress(false) and OnClick. False when the object is not on screen.
    public static bool Press(GameObject target)
    {
        return Notify(target, "OnPress", true);
    }

    public static bool Release(GameObject target)
    {
        return Notify(target, "OnPress", false) && Notify(target, "OnClick", null);
    }

    // Host side: a drag from one object, released over another: the drag ends, then the drop reaches the object under it.
    public static bool Drag(GameObject from, GameObject to)
    {
        if (!Notify(from, "OnDragStart", null)) return false;
        Notify(from, "OnDrag", (Vector2)(to.transform.position - from.transform.position));
        Notify(from, "OnDragEnd", null);
        Notify(to, "OnDrop", from);
        return true;
    }

    private static bool Notify(GameObject target, string message, object value)
    {
        if (target == null || !target.activeInHierarchy) return false;
        target.SendMessage(message, value);
        return true;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }
}
