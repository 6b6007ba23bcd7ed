/*
 * Wraps the static AudioController API as a scene singleton. Initialize subscribes to the
 * settings' bgm and sfx streams until this object is destroyed. Each value pushed by those streams
 * mutes or restores the matching category volume. Play and stop requests, by enum or by name, go
 * straight to AudioController, and each one is logged when enableLog is on. The last name played
 * through PlaySFX is remembered so StopCurrentSFX can stop it.
 */
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;
using UnityEngine.Serialization;

namespace Ixreria.BOD
{
    public class AudioPlayer : MonoBehaviourSingleton<AudioPlayer>
    {
        [Title("Debug")]
        public bool enableLog = true;

        Settings settings;
        string sfx;

        public void Initialize(Settings settings)
        {
            this.settings = settings;

            settings.bgm
                .TakeUntilDestroy(this)
                .Subscribe(SetActiveBGM);

            settings.sfx
                .TakeUntilDestroy(this)
                .Subscribe(SetActiveSFX);
        }

        void SetActiveBGM(bool isActive)
        {
            // Off maps to 0.0001 rather than exactly 0; on maps to full volume 1.
            float volume = isActive ? 1 : 0.0001f;
            AudioController.SetCategoryVolume("bgm", volume);
        }

        void SetActiveSFX(bool isActive)
        {
            float volume = isActive ? 1 : 0.0001f;
            AudioController.SetCategoryVolume("sfx_game", volume);
        }


        public void PlayBGM(Bgm bgm)
        {
            if(enableLog){Debug.Log($"<color=lime>PLAY BGM {bgm}</color>");}

            // The enum member's name is used as the audio item name.
            AudioController.PlayMusic(bgm.ToString(), 1, 0, 0);
        }

        public void PlaySFX(SfxGame sfx)
        {
            if(enableLog){Debug.Log($"<color=lime>PLAY SFX {sfx}</color>");}

            // With enableLog on, one call logs here and again in the string overload, which also
            // records the name for StopCurrentSFX.
            PlaySFX(sfx.ToString());
        }

        public void PlaySFX(string sfx)
        {
            if(enableLog){Debug.Log("<color=lime>PLAY SFX " + sfx + "</color>");}

            // Null or empty names play nothing and do not replace the remembered sfx.
            if (!string.IsNullOrEmpty(sfx))
            {
                AudioController.Play(sfx);
                this.sfx = sfx;
            }
        }

        public void StopCurrentSFX()
        {
            if(enableLog){Debug.Log("<color=lime>STOP Current SFX : " + sfx + "</color>");}

            // sfx holds the last non-empty name given to PlaySFX(string); StopSFX(SfxGame) and
            // StopAllSFX do not update it.
            if (AudioController.IsPlaying(sfx))
            {
                AudioController.Stop(sfx);
            }

        }


        public void StopAllSFX()
        {
            if(enableLog){Debug.Log("Stop all SFX");}

            AudioController.StopCategory("sfx_game", 0.25f);
        }

        public void StopSFX(SfxGame sfx)
        {
            if(enableLog){Debug.Log($"<color=lime>STOP SFX {sfx}</color>");}

            AudioController.Stop(sfx.ToString());
        }

    }
}
