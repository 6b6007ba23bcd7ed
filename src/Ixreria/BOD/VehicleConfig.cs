namespace Ixreria.BOD
{
    /// <summary>
    /// A vehicle to switch to; VehicleController switches only to a strictly higher priority than
    /// the active vehicle's, and the default vehicle has 0.
    /// </summary>
    [System.Serializable]
    public class VehicleConfig
    {
        public VehicleType type;
        public int priority;

        public VehicleConfig() { }

        public VehicleConfig(VehicleType type, int priority = 1)
        {
            this.type = type;
            this.priority = priority;
        }
    }
}
