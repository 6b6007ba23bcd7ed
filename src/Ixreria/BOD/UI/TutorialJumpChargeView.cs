/*
 * Jump-charge tutorial overlay. Each enable finds the gameplay HUD, applies override sorting to
 * its jump-charge bar and fades the overlay in on unscaled time. After the fade, the bar grows to
 * jumpChargeScale while the text runs. When the text ends, delayInteraction realtime seconds pass
 * before the action button becomes interactable. FadeOut fades the overlay and calls the callback
 * when done, and at the same time shrinks the bar back to scale 1. OnDisable removes the bar's
 * override sorting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Sirenix.OdinInspector;

namespace Ixreria.BOD.UI
{
    public class TutorialJumpChargeView : MonoBehaviour
    {
        #region Components
        [Title("Components")]
        public Button actionButton;
        public Localize tutorialText;
        public CanvasGroup alphaParent;
        
        //private
        RectTransform jumpChargebar;
        private TMProRunningText runningText;
        #endregion Component
        
        #region Variables
        [Title("Variables")]
        public float delayInteraction = 0.1f;
        public float fadeInTime = 0.3f;
        public float fadeOutTime = 0.1f;
        public float jumpChargeScale = 1.2f;
        public float scaleTime = 0.3f;
        #endregion Variables
        
        #region Event Methods
        private void OnEnable() 
        {
            Initialize();
        }
        private void OnDisable() 
        {
            jumpChargebar.RemoveOverrideSorting();
        }
        #endregion Event Methods
        public void Initialize()
        {
            runningText = tutorialText.GetComponent<TMProRunningText>();
            InitializeJumpChargeBar();
            FadeIn();
        }
        
        private void InitializeJumpChargeBar()
        {
            // A GameplayHUDMenu must exist in the scene when this view is enabled, and OnDisable
            // relies on jumpChargebar having been set here.
            GameplayHUDMenu __parent = GameObject.FindObjectOfType<GameplayHUDMenu>();
            jumpChargebar = __parent.jumpChargeView.GetComponent<RectTransform>();
            jumpChargebar.AddOverrideSorting(1);
        }
        
        private void FadeIn()
        {
            alphaParent.DOFade(1f,fadeInTime).OnComplete(()=>
            {
                // With the defaults this is scale 1.2 over 0.3 s, on unscaled time like the fade.
                jumpChargebar.DOScale(jumpChargeScale,scaleTime).SetUpdate(true);
                runningText.Run(AfterCompleteText);
            }).SetUpdate(true);
            
        }
        
        private void AfterCompleteText()
        {
            StartCoroutine(DelayEnableInput());
        }
        
        IEnumerator DelayEnableInput()
        {
            yield return new WaitForSecondsRealtime(delayInteraction);
            EnableInput();
        }
        
        private void EnableInput()
        {
            actionButton.interactable = true;
        }
        
        public void FadeOut(Action callback)
        {
            alphaParent.DOFade(0f,fadeOutTime).OnComplete(()=>
            {
                callback?.Invoke();
            }).SetUpdate(true);
            
            // This runs alongside the fade rather than after it: with the defaults, the fade and
            // callback finish after 0.1 s, while the bar takes 0.3 s to return.
            jumpChargebar.DOScale(1f,scaleTime).SetUpdate(true);
        }
    }
}
