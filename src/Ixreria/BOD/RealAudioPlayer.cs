/*
 * Implements IAudio directly on AudioController and remembers the last music and sound names so
 * they can be stopped later.
 */
namespace Ixreria.BOD
{
    public class RealAudioPlayer : IAudio
    {
        Bgm bgm;
        string sfx;

        public void OnPlayBGM(Bgm name)
        {
            // Stops the previously started track, if it is still playing, before starting the new
            // one.
            OnStopBGM();

            AudioController.PlayMusic(name.ToString(), 1, 0, 0);
            bgm = name;
        }

        public void OnStopBGM()
        {
            // Before any track has been played, bgm holds the enum's default value.
            if (AudioController.IsPlaying(bgm.ToString()))
            {
                AudioController.StopMusic();
            }
        }

        public void OnPlaySFX(string name)
        {
            AudioController.Play(name);
            sfx = name;
        }

        public void OnStopCurrentSFX()
        {
            if (AudioController.IsPlaying(sfx))
            {
                AudioController.Stop(sfx);
            }

        }

        public void OnStopSFX(string name)
        {
            if (AudioController.IsPlaying(name))
            {
                AudioController.Stop(name);
            }
        }
    }
}
