/*
 * Settings screen view that shows the app identifier and version and binds the music and sound
 * toggles. It turns a tap on the close button into a button sound plus an OnClosed notification.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Newtonsoft.Json;
using UniRx;
using Sirenix.OdinInspector;

namespace Ixreria.BOD.UI {
    public class SettingsView : MonoBehaviour {
        [Title("Components")]
        public ToggleButton bgm, sfx;

        public Button      languageButton;
        public Button      fbButton;
        public Button      signInButton;
        public Button      creditsButton;
        public Button      contactUsButton;
        public Button      closeButton;
        public TextMeshProUGUI playerID;

        public TextMeshProUGUI gameVersion;

        /// <summary>
        /// OnClosed creates this subject on first call; while it is still null, a tap on close only
        /// plays the sound.
        /// </summary>
        Subject<Unit> onClosed;

        void Awake() {
            gameVersion.text = Application.identifier + " v. " + Application.version;
        }

        public void Initialize(Settings settings) {
            bgm.Initialize(settings.bgm);
            sfx.Initialize(settings.sfx);
            // This subscription is made in Initialize and ends on disable, so Initialize must be
            // called again after each re-enable.
            closeButton.OnClickAsObservable()
                .TakeUntilDisable(this)
                .Subscribe(_ => {
                    AudioPlayer.Instance.PlaySFX(SfxGame.buttonTap);
                    onClosed?.OnNext(Unit.Default);
                });
        }

        public IObservable<Unit> OnClosed() {
            return onClosed ?? (onClosed = new Subject<Unit>());
        }
    }
}
