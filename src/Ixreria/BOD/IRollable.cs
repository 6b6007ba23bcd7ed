namespace Ixreria.BOD
{
    /// <summary>
    /// An entry of a weighted roll.
    /// </summary>
    public interface IRollable
    {
        string ID { get; }
        float Weight { get; }
    }
}
