/*
 * Touch counterpart of the mouse input, reading only the first touch. A touch that begins outside
 * UI sends down, an ending touch sends release, and a moving or resting touch sends hold.
 * Cancelled touches send nothing, and with no touches nothing is sent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Ixreria.BOD
{
    public class TouchInput : InputBase
    {
        private void Update()
        {
            if (Input.touchCount > 0)
            {
                var touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    // The finger id is passed so the UI check applies to this touch and not to the
                    // mouse pointer.
                    if (!EventSystem.current.IsPointerOverGameObject(touch.fingerId))
                    {
                        inputBroker.SetInputDown(InputCommand.Action);
                    }
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    inputBroker.SetInputRelease(InputCommand.Action);
                }
                else if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                {
                    inputBroker.SetInputHold(InputCommand.Action);
                }
            }
        }
    }
}
