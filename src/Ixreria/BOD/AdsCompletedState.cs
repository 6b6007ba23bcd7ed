namespace Ixreria.BOD
{
    /// <summary>
    /// How a video ad ended; no outcome is named yet.
    /// </summary>
    public enum AdsCompletedState
    {
    }
}
