/*
 * Spring-boots tutorial overlay. Every enable fades the overlay in on unscaled time, waits
 * delayShowHand realtime seconds, then shows the tap-anywhere hint and makes the close button
 * interactable. FadeOut fades to transparent and invokes the callback when the fade ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class TutorialSpringBootsView : MonoBehaviour
    {
        #region Components
        public Button close;
        public GameObject tapAnywhere;
        public CanvasGroup alphaParent;
        #endregion Component
        #region Variables
        /// <summary>
        /// This field has no default, so it is 0 unless set in the inspector, and the hint then
        /// appears right after the fade.
        /// </summary>
        public float delayShowHand;
        public float fadeInTime = 0.3f;
        public float fadeOutTime = 0.1f;
        #endregion Variables
        
        #region Event Methods
        void OnEnable()
        {
            Initialize();
        }
        #endregion Event Methods
        #region Private Methods
        private void Initialize()
        {
            // SetUpdate(true) keeps the fade running while Time.timeScale is 0.
            alphaParent.DOFade(1f,fadeInTime).OnComplete(()=>
            {
                StartCoroutine(DelayPromptClick());
            }).SetUpdate(true);
        }
        
        IEnumerator DelayPromptClick()
        {
            yield return new WaitForSecondsRealtime(delayShowHand);
            tapAnywhere.SetActive(true);
            close.interactable = true;
        }
        #endregion Private Methods
        
        #region Public Methods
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
