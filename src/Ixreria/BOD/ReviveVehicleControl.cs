/*
 * Gives the player the configured revive velocity and then completes the vehicle through the base
 * Complete call.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using UniRx;

namespace Ixreria.BOD
{
    public class ReviveVehicleControl : VehicleControl
    {
        [Title("Config")]
        public ReviveConfig config;
        
        public override void Initialize()
        {
        }

        public void Revive()
        {
            Velocity = config.velocity;
            Complete();
        }
    }
}
