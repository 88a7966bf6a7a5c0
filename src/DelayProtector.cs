/*
 * A timer that its owner must tick with Update. After Reset, InProtect stays true until the Update
 * calls add up to SwitchMax seconds, so 0.5 gives about half a second. The constructor and Start
 * end the window at once.
 */
using UnityEngine;

public class DelayProtector
{
    private float lastswitch;
    private float SwitchMax;

    public DelayProtector(float max)
    {
        this.SwitchMax = max;
        this.lastswitch = this.SwitchMax;
    }

    public bool InProtect
    {
        get
        {
            return (this.lastswitch < this.SwitchMax);
        }
    }

    public void Reset()
    {
        this.lastswitch = 0f;
    }

    public void Start()
    {
        this.lastswitch = this.SwitchMax;
    }

    public void Update()
    {
        this.lastswitch += Time.deltaTime;
    }
}
