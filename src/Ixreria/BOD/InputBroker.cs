/*
 * Creates a touch input component at Awake, hands it this broker, and passes commands given to the
 * three Set methods on to subscribers through UniRx subjects. Each subject is made on first
 * request by its observable getter, so a Set call publishes only after its stream has been
 * requested and otherwise drops the command.
 */
using System;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class InputBroker : MonoBehaviour
    {
        Subject<InputCommand> onInputDown, onInputHold;
        Subject<InputCommand> onInputRelease;
        InputBase activeInput;

        private void Awake()
        {
            // The new component gets this broker through Construct right after being added.
            activeInput = gameObject.AddComponent<TouchInput>();
            activeInput.Construct(this);
        }

        public bool isEnabled = true;

        public void SetInputDown(InputCommand comm)
        {
            if (onInputDown != null)
            {
                // While isEnabled is false, down commands are dropped, not queued.
                if(isEnabled)
                {
                    onInputDown.OnNext(comm);
                }
            }
        }

        public void SetInputHold(InputCommand comm)
        {
            if (onInputHold != null)
            {
                onInputHold.OnNext(comm);
            }
        }

        public void SetInputRelease(InputCommand comm)
        {
            if (onInputRelease != null)
            {
                onInputRelease.OnNext(comm);
            }
        }

        public IObservable<InputCommand> OnInputDown()
        {
            // Later calls return this same subject, so all subscribers share one stream.
            if (onInputDown == null)
                onInputDown = new Subject<InputCommand>();
            return onInputDown;
        }

        public IObservable<InputCommand> OnInputRelease()
        {
            if (onInputRelease == null)
                onInputRelease = new Subject<InputCommand>();
            return onInputRelease;
        }

        public IObservable<InputCommand> OnInputHold()
        {
            if (onInputHold == null)
                onInputHold = new Subject<InputCommand>();
            return onInputHold;
        }
    }

}
