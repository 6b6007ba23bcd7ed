/*
 * Spring boots collision, with no behaviour beyond the VehicleCollision base.
 */
using UnityEngine;

namespace Ixreria.BOD
{
    public class SpringBootsVehicleCollision : VehicleCollision
    {
    }
}
