namespace Ixreria.BOD
{
    /// <summary>
    /// The state machine of a vehicle, started by Vehicle.Initialize with the vehicle it takes over
    /// from.
    /// </summary>
    public interface IVehicle
    {
        void Initialize(VehicleType previousVehicle);
    }
}
