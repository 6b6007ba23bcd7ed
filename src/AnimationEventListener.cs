/*
 * Forwards the type passed to RaiseEvent to onRaiseEventE subscribers; with none subscribed, the
 * call does nothing.
 */
using UnityEngine;

public class AnimationEventListener : MonoBehaviour
{
    public delegate void RaiseEventHandler(AnimationEventType type);
    public event RaiseEventHandler onRaiseEventE;

    public void RaiseEvent(AnimationEventType type){
        if(onRaiseEventE != null){
            onRaiseEventE(type);
        }
    }
}
