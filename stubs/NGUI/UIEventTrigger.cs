// Stand-in for NGUI's UIEventTrigger (NGUI UI library, not rebuilt): delegate lists per touch event. No
// touch device exists: the host or a test calls the On* methods below, which run the matching list.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public static UIEventTrigger current;

    public List<EventDelegate> onHoverOver = new List<EventDelegate>();
    public List<EventDelegate> onHoverOut = new List<EventDelegate>();
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onSelect = new List<EventDelegate>();
    public List<EventDelegate> onDeselect = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onDoubleClick = new List<EventDelegate>();
    public List<EventDelegate> onDragStart = new List<EventDelegate>();
    public List<EventDelegate> onDragEnd = new List<EventDelegate>();
    public List<EventDelegate> onDragOver = new List<EventDelegate>();
    public List<EventDelegate> onDragOut = new List<EventDelegate>();
    public List<EventDelegate> onDrag = new List<EventDelegate>();

    public void OnHover(bool isOver)
    {
        Fire(isOver ? onHoverOver : onHoverOut);
    }

    public void OnPress(bool pressed)
    {
        Fire(pressed ? onPress : onRelease);
    }

    public void OnSelect(bool selected)
    {
        Fire(selected ? onSelect : onDeselect);
    }

    public void OnClick()
    {
        Fire(onClick);
    }

    public void OnDoubleClick()
    {
        Fire(onDoubleClick);
    }

    public void OnDragStart()
    {
        Fire(onDragStart);
    }

    public void OnDragEnd()
    {
        Fire(onDragEnd);
    }

    public void OnDragOver()
    {
        Fire(onDragOver);
    }

    public void OnDragOut()
    {
        Fire(onDragOut);
    }

    public void OnDrag(Vector2 delta)
    {
        Fire(onDrag);
    }

    private void Fire(List<EventDelegate> list)
    {
        if (current != null || !enabled)
        {
            return;
        }
        current = this;
        try
        {
            EventDelegate.Execute(list);
        }
        finally
        {
            current = null;
        }
    }
}
