/*
 * Airdrop tutorial overlay. It hides the hand and waits for the running text plus 0.3 s. It then
 * applies override sorting to the airdrop panel and shows the hand at the anchored position of the
 * open-airdrop button. OnDisable removes the sorting.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI {
    public class TutorialAirdropView : MonoBehaviour {
        public RectTransform    handItem;
        public TMProRunningText tutorialText;

        AirdropView airdropView;

        public void Initialize(AirdropView airdropView) {
            this.airdropView = airdropView;
            handItem.gameObject.SetActive(false);
            StartCoroutine(WaitForRunningText());
        }

        IEnumerator WaitForRunningText() {
            // WaitForSeconds uses scaled time, so this wait stalls while Time.timeScale is 0.
            yield return new WaitForSeconds(tutorialText.totalDuration + .3f);
            AfterCompleteText();
        }

        void AfterCompleteText() {
            airdropView.panelParent.AddOverrideSorting(1);
            handItem.anchoredPosition = airdropView.openAirdropButton.GetComponent<RectTransform>().anchoredPosition;
            handItem.gameObject.SetActive(true);
        }

        void OnDisable() {
            airdropView.panelParent.RemoveOverrideSorting();
        }
    }
}
