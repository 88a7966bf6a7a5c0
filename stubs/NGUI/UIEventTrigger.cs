// Stand-in for NGUI's UIEventTrigger: runs delegate lists on the press, release and click messages of its object.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public static UIEventTrigger current;

    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private void OnPress(bool pressed)
    {
        Run(pressed ? onPress : onRelease);
    }

    private void OnClick()
    {
        Run(onClick);
    }

    private void Run(List<EventDelegate> list)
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
