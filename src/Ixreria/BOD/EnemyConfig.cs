namespace Ixreria.BOD
{
    /// <summary>
    /// What a critter gives the player when hit: jump recharge points and, for a critter that
    /// carries one, a vehicle.
    /// </summary>
    [System.Serializable]
    public class EnemyConfig
    {
        public int rechargePoint;
        public VehicleConfig vehicleConfig;
        public bool isLootboxCarrier;

        /// <summary>
        /// A vehicle config left at the default vehicle means the critter carries none.
        /// </summary>
        public bool HasVehicle => vehicleConfig != null && vehicleConfig.type != VehicleType.DefaultVehicle;
    }
}
