/*
 * Invokes its public UnityEvent as soon as a pointer presses down on this object, before any
 * release.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ActivationButton : MonoBehaviour, IPointerDownHandler
{
    public UnityEvent m_MyEvent = new UnityEvent();

    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        m_MyEvent.Invoke();
    }

    #endregion
}
