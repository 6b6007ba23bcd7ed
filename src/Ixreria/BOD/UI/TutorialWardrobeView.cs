/*
 * Points at the main menu's wardrobe button. Initialize hides the hand and waits for the running
 * text's total duration plus 0.3 s. It then shows the hand on the button and lifts the button with
 * override sorting order 1; OnDisable removes the override.
 */
using System.Collections;
using UnityEngine;

namespace Ixreria.BOD.UI
{
    public class TutorialWardrobeView : MonoBehaviour
    {
        public RectTransform handItem;
        public TMProRunningText tutorialText;

        RectTransform wardrobeButton;

        MainMenuView mainMenuView;

        public void Initialize(MainMenuView mainMenuView)
        {
            this.mainMenuView = mainMenuView;

            wardrobeButton = mainMenuView.wardrobeButton.GetComponent<RectTransform>();
            handItem.gameObject.SetActive(false);
            StartCoroutine(WaitForRunningText());
        }

        void OnDisable()
        {
            CanvasExtension.RemoveOverrideSorting(wardrobeButton);
        }

        IEnumerator WaitForRunningText()
        {
            // totalDuration is read when Initialize starts the coroutine, so it must already be
            // set by then.
            yield return new WaitForSeconds(tutorialText.totalDuration + 0.3f);
            AfterCompleteText();
        }

        void AfterCompleteText()
        {
            handItem.gameObject.SetActive(true);

            CanvasExtension.AddOverrideSorting(wardrobeButton, 1);

            handItem.position = wardrobeButton.position;
        }
    }
}
