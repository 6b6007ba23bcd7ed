namespace Ixreria.BOD
{
    /// <summary>
    /// How a video ad ended.
    /// </summary>
    public enum AdsCompletedState
    {
        Completed,
        Skipped,
        Failed
    }
}
