/*
 * Maps the left mouse button to the Action command. A press sends down unless the pointer is over
 * a UI element, and release and hold are forwarded as they happen. The else-if chain reports at
 * most one of down, up or hold per frame.
 */
using UnityEngine.EventSystems;

namespace Ixreria.BOD
{
    public class StandaloneInput : InputBase
    {
        private void Update()
        {
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                if (!EventSystem.current.IsPointerOverGameObject())
                {
                    inputBroker.SetInputDown(InputCommand.Action);
                }
            }
            else if (UnityEngine.Input.GetMouseButtonUp(0))
            {
                inputBroker.SetInputRelease(InputCommand.Action);
            }
            else if (UnityEngine.Input.GetMouseButton(0))
            {
                inputBroker.SetInputHold(InputCommand.Action);
            }
        }
    }
}
