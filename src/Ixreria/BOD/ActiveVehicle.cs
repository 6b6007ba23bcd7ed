/*
 * Holds a vehicle config together with the Vehicle it describes, in a serializable class with
 * public fields.
 */
using System;

namespace Ixreria.BOD
{
    [Serializable]
    public class ActiveVehicle
    {
        public VehicleConfig config;
        public Vehicle vehicle;

        public ActiveVehicle(VehicleConfig config, Vehicle vehicle)
        {
            this.config = config;
            this.vehicle = vehicle;
        }
    }
}
