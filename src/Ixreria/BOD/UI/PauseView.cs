/*
 * Pause screen view that holds the music and sound toggles and the home and resume buttons;
 * Initialize binds each toggle to its entry in the settings.
 */
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI {
    public class PauseView : MonoBehaviour {
        public ToggleButton bgm, sfx;
        public Button homeButton, resumeButton;

        public void Initialize(Settings settings) {
            bgm.Initialize(settings.bgm);
            sfx.Initialize(settings.sfx);
        }
    }
}
