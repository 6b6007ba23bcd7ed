namespace Ixreria.BOD
{
    /// <summary>
    /// What an audio backend does for the game: one BGM track at a time and sound effects by name.
    /// </summary>
    public interface IAudio
    {
        void OnPlayBGM(Bgm name);
        void OnStopBGM();
        void OnPlaySFX(string name);
        void OnStopCurrentSFX();
        void OnStopSFX(string name);
    }
}
