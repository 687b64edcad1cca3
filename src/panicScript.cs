/*
 * When a collider enters the trigger, sends panicMode with true up that collider's hierarchy;
 * leaving only clears the flag.
 */
using System;
using UnityEngine;

[Serializable]
public class panicScript : MonoBehaviour
{
    public bool enter;

    public virtual void OnTriggerEnter(Collider other)
    {
        enter = true;
        // The message is optional, so colliders without a panicMode receiver are left alone.
        other.collider.SendMessageUpwards("panicMode", enter, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void OnTriggerExit(Collider other)
    {
        enter = false;
    }

    public virtual void Main()
    {
    }
}
