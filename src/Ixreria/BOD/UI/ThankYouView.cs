/*
 * Slides the panel to anchored y = 0 over 0.3 seconds when Initialize is called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI {
    public class ThankYouView : MonoBehaviour {
        public Button        continueButton;
        public RectTransform myTransform;

        public void Initialize() {
            myTransform.DOAnchorPosY(0f, .3f);
        }
    }
}
