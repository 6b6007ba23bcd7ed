/*
 * Fires this object's tutorial when the sibling LauncherVehicleControl's index stream emits and
 * the launch still counts as critical 0.1 s later. The subscription ends on disable.
 */
using UnityEngine;
using UniRx;

namespace Ixreria.BOD
{
    public class LaunchTutorial : BaseGameplayTutorial
    {
        private LauncherVehicleControl control;

        void Awake()
        {
            control = GetComponent<LauncherVehicleControl>();
        }

        void Start()
        {       
            control.index
                .Delay(System.TimeSpan.FromSeconds(0.1f))
                .Where(_ => control.IsCriticalLaunch)
                .TakeUntilDisable(this)
                .Subscribe(_ => TriggerTutorial());
        }
    }
}
