namespace Ixreria.BOD
{
    /// <summary>
    /// The speed bands of the default vehicle, from stopped to above its maximum speed.
    /// </summary>
    public enum DefaultVehicleSpeedState
    {
        Dead,
        Stopping,
        Normal,
        HighSpeed,
        ExceedMax
    }
}
