namespace Ixreria.BOD
{
    /// <summary>
    /// An audio backend, implemented by RealAudioPlayer; nothing calls through it, so it names no
    /// member.
    /// </summary>
    public interface IAudio
    {
    }
}
