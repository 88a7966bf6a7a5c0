/*
 * Copies a target's world position, its facing direction, or both onto this object every frame,
 * each switched by its own flag. Does nothing while there is no target.
 */
using UnityEngine;

public class FollowUtil : MonoBehaviour
{
    public bool FollowPosition;
    public bool FollowRotation;
    public Transform Target;
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    { 
        if (Target == null)
        { 
            return;
        }
        if (FollowPosition)
        {
            transform.position = Target.position;
        }
        if(FollowRotation)
        {
            transform.forward = Target.forward;
        }
    }
}
