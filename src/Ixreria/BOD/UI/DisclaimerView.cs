/*
 * Holds the disclaimer's continue button; Initialize slides the panel's anchored y position to 0
 * over 0.3 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    public class DisclaimerView : MonoBehaviour 
    {
        public Button continueButton;
        public RectTransform panel;

        public void Initialize()
        {
            panel.DOAnchorPosY(0.0f, 0.3f);
        }
    }
}
