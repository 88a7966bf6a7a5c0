/*
 * Ensures a GameObject carries a GiantUIButton, reusing an existing one, and tags it with Team and
 * Val. Null input returns null.
 */
using UnityEngine;
public class BaseNodeMap
{
    public GiantUIButton RegButton(GameObject button, string team = "", string val = "")
    {
        if (button == null)
        {
            return null;
        }

        GiantUIButton bt = button.GetComponent<GiantUIButton>();
        if (bt == null)
        {
            bt = button.AddComponent<GiantUIButton>();
        }
        bt.Team = team;
        bt.Val = val;

        return bt;
    }
}
