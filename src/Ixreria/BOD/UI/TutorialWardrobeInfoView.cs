/*
 * Runs a tutorial step over the underpants upgrade panel. Initialize hides the pointing hand and
 * starts the running text, whose completion callback waits 0.3 s. It then shows the hand, lifts
 * the continue button and the upgrade panel with override sorting, and enables the button.
 * OnDisable removes both sorting overrides.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    public class TutorialWardrobeInfoView : MonoBehaviour
    {
        //  hand item
        public RectTransform handItem;

        public TMProRunningText tutorialText;
        public Button continueBtn;

        RectTransform upgradePanel;

        UnderpantsUpgradeView upgradeViewPanel;


        public void Initialize
            (UnderpantsUpgradeView upgradeViewPanel)
        {
            this.upgradeViewPanel = upgradeViewPanel;

            upgradePanel = upgradeViewPanel.upgradeView.GetComponent<RectTransform>();
            handItem.gameObject.SetActive(false);
            tutorialText.Run(DelayText);
        }

        void OnDisable()
        {
            CanvasExtension.RemoveOverrideSorting(upgradePanel);
            CanvasExtension.RemoveOverrideSorting(continueBtn.GetComponent<RectTransform>());
        }

        void DelayText()
        {
            StartCoroutine(DelayOffsetText());
        }

        IEnumerator DelayOffsetText()
        {
            yield return new WaitForSeconds(0.3f);
            AfterCompleteText();
        }

        void AfterCompleteText()
        {
            handItem.gameObject.SetActive(true);

            // Order 2 against the panel's order 1 keeps the continue button drawn above the panel
            // it sits over.
            CanvasExtension.AddOverrideSorting(continueBtn.GetComponent<RectTransform>(), 2);

            CanvasExtension.AddOverrideSorting(upgradePanel, 1);

            continueBtn.interactable = true;
        }
    }
}
