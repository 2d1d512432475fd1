// Stand-in for NGUI's layout parts: UIRoot (the list of UI roots), UIPanel, UIGrid (lays its active children out in rows), UIScrollView, UIDragScrollView and UIScrollBar (a drag along it moves its value).
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    public float pixelSizeAdjustment
    {
        get { return 1f; }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}

public class UIPanel : MonoBehaviour
{
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, 0f);
            i++;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
        transform.localPosition = Vector3.zero;
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UIScrollBar : MonoBehaviour
{
    public float value;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    // The thumb follows the touch: the value moves by the distance dragged over the bar's width (its collider's), then onChange runs.
    void OnDrag(Vector2 delta)
    {
        value = Mathf.Clamp01(value + delta.x / (GetComponent<BoxCollider>().size.x * transform.lossyScale.x));
        foreach (EventDelegate d in onChange) d.Execute();
    }
}
