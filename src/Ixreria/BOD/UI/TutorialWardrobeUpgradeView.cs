/*
 * Runs the tutorial step that points at one upgrade item. Initialize hides the hand and starts the
 * running text; its completion callback waits 0.3 s, then shows the hand, lifts the item with
 * override sorting order 1, switches its toggle on and moves the hand onto its upgrade button.
 * OnDisable removes the override.
 */
using System.Collections;
using UnityEngine;

namespace Ixreria.BOD.UI
{
    public class TutorialWardrobeUpgradeView : MonoBehaviour
    {
        public RectTransform handItem;
        public TMProRunningText tutorialText;

        RectTransform upgradeLaunchSpeedPanel;

        UnderpantsUpgradeItemView upgradeItemView;


        public void Initialize
            (UnderpantsUpgradeItemView upgradeItemView)
        {
            this.upgradeItemView = upgradeItemView;

            upgradeLaunchSpeedPanel = upgradeItemView.GetComponent<RectTransform>();
            handItem.gameObject.SetActive(false);
            tutorialText.Run(DelayText);
        }

        void OnDisable()
        {
            CanvasExtension.RemoveOverrideSorting(upgradeLaunchSpeedPanel);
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

            CanvasExtension.AddOverrideSorting(upgradeLaunchSpeedPanel, 1);

            // In UnderpantsUpgradeView, switching a toggle on emits that item's index on
            // OnInfoClicked, which WardrobeMenu turns into a description view.
            upgradeItemView.selectedToggle.isOn = true;
            handItem.position = upgradeItemView.upgradeButton.GetComponent<RectTransform>().position;
        }
    }
}
