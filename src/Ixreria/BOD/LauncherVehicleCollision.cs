/*
 * Launcher vehicle collision, with no behaviour beyond the VehicleCollision base.
 */
using UnityEngine;

namespace Ixreria.BOD
{
    public class LauncherVehicleCollision : VehicleCollision
    {
    }
}
