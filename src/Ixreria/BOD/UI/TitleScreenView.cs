/*
 * Title screen view. It starts with the prompt and tap area hidden and the bar at 0%. It shows
 * progress as a slider and a whole-number percentage, then swaps both for a blinking tap prompt.
 */
using DG.Tweening;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI {
    public class TitleScreenView : MonoBehaviour {
        public Slider              progressSlider;
        public TextMeshProUGUI     progressText;
        public TextMeshProUGUI     tapToNext;
        public Button              clickableArea;


        void Awake() {
            tapToNext.gameObject.SetActive(false);
            clickableArea.gameObject.SetActive(false);
            UpdateProgress(0f);
        }

        public void UpdateProgress(float progress, float fraction = 1f) {
            // Progress is scaled up by fraction. For example, 0.27 with a fraction of 0.9 becomes
            // 0.3, so the slider shows 0.3 and the text shows 30%. The percentage is floored, so
            // 0.999 shows 99%.
            progress               /= fraction;
            progressSlider.value =  progress;
            progressText.text    =  string.Format("{0}%", Mathf.FloorToInt(progress * 100));
        }

        public void ActivatePrompt() {
            progressSlider.gameObject.SetActive(false);
            progressText.gameObject.SetActive(false);

            tapToNext.gameObject.SetActive(true);
            clickableArea.gameObject.SetActive(true);

            tapToNext.DOFade(0f, .5f)
                .SetLoops(-1, LoopType.Yoyo)
                .SetEase(Ease.Linear);
        }
    }
}
