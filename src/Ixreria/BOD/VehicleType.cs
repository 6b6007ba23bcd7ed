namespace Ixreria.BOD
{
    /// <summary>
    /// The names of the vehicles other than DefaultVehicle and Launcher are their prefab paths
    /// "Vehicles/&lt;name&gt;".
    /// </summary>
    public enum VehicleType
    {
        DefaultVehicle,
        Launcher,
        Revive,
        SpringBoots
    }
}
