/*
 * Gameplay tutorial overlay. Initialize finds the running-text and size-fitter components on the
 * localized text, sets the text's term from the tutorial type and fades the overlay in. After the
 * fade, the text runs and the layout is made to refit. When the text finishes, a short realtime
 * delay passes before the hand appears and the action button becomes interactable. All tweens and
 * waits use unscaled time, so they still play while Time.timeScale is 0.
 */
using System;
using System.Collections;
using DG.Tweening;
using I2.Loc;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    public class TutorialGameplayView : MonoBehaviour
    {
        #region Components
        [Title("Components")]
        public Button actionButton;
        public Localize tutorialText;
        
        //private
        private TMProRunningText runningText;
        private ContentSizeFitter fitter;
        
        public GameObject hand;
        public CanvasGroup alphaParent;
        #endregion Component
        
        #region Variables
        [Title("Variables")]
        public float delayShowHand = 0.1f;
        public float fadeInTime = 0.2f;
        public float fadeOutTime = 0.1f;
        #endregion Variables
        
        #region Public Methods
        public void Initialize(GameplayTutorialType __type)
        {
            runningText = tutorialText.GetComponent<TMProRunningText>();
            fitter = tutorialText.GetComponent<ContentSizeFitter>();
            InitLocalization(__type);
            FadeIn();
        }
        #endregion Public Methods
        
        #region Private Methods
        private void InitLocalization(GameplayTutorialType __type)
        {
            // The term is "Tutorial Gameplay " followed by the enum member's name, so each
            // GameplayTutorialType value needs a matching localization term.
            tutorialText.SetTerm("Tutorial Gameplay "+__type.ToString());
        }
        
        private void FadeIn()
        {
            alphaParent.DOFade(1f,fadeInTime).OnComplete(()=>
            {
                runningText.Run(AfterCompleteText);
                StartCoroutine(ForceFit());
            }).SetUpdate(true);
        }
        
        IEnumerator ForceFit()
        {
            // Turning the fitter off and back on across two frame ends makes it recompute the size
            // for the text that was just set.
            yield return new WaitForEndOfFrame();
            fitter.enabled = false;
            yield return new WaitForEndOfFrame();
            fitter.enabled = true;
        }
        
        private void AfterCompleteText()
        {
            StartCoroutine(DelayAfterFadeIn());
        }
        
        IEnumerator DelayAfterFadeIn()
        {
            yield return new WaitForSecondsRealtime(delayShowHand);
            EnableInput();
        }
        
        private void EnableInput()
        {
            hand.SetActive(true);
            actionButton.interactable = true;
            
        }
        
        public void FadeOut(Action callback)
        {
            alphaParent.DOFade(0f,fadeOutTime).OnComplete(()=>
            {
                callback?.Invoke();
            }).SetUpdate(true);
            
        }
        #endregion
    }
}
