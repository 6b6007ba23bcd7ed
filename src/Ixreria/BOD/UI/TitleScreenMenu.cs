/*
 * Title screen loader. Load picks the menu scene, or the tutorial scene while the MainMenu feature
 * is still locked, and loads it in the background with activation held back. Real load progress
 * fills only the first realProgressLimit of the bar, and a tween then fills the rest over
 * fakeLoadingTime. When the bar is full, first-time users see a disclaimer first; after that, a
 * tap on the clickable area lets the loaded scene activate.
 */
using System;
using System.Collections;
using DG.Tweening;
using Ixreria.MenuSystem;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Ixreria.BOD.UI {
    public class TitleScreenMenu : Menu<TitleScreenMenu> {
        public TitleScreenView view;

        public float realProgressLimit = .3f;
        public float fakeLoadingTime = 2f;

        string menuScene     = "TestUI";
        string gameplayScene = "TestSpawning";
        string tutorialScene = "Tutorial";

        AsyncOperation asyncOp;
        bool           isActivated;

        public void Load() {
            var sceneName = menuScene;
            //If the main menu isn't unlocked yet, go to tutorial scene instead
            if (!Blackboard.Unlockables.HasFeature(GameFeature.MainMenu)) {
                sceneName = tutorialScene;
            }

            StartCoroutine(_Load(sceneName));
        }

        IEnumerator _Load(string sceneName) {
            //Always do this so the loading bar can render
            yield return null;

            asyncOp = SceneManager.LoadSceneAsync(sceneName);
            // While activation is off, Unity holds AsyncOperation.progress at 0.9 until
            // allowSceneActivation becomes true, which is why the marker below is 0.9.
            asyncOp.allowSceneActivation = false;

            var progressMarker = .9f;

            while (!isActivated) {
                // Example: a progress of 0.45 with the 0.3 limit gives 0.135, which the view
                // divides by 0.9 to get 0.15 and shows as 15%; at a progress of 0.9 the bar
                // reaches 0.3, shown as 30%.
                view.UpdateProgress(asyncOp.progress * realProgressLimit, progressMarker);
                if (asyncOp.progress >= progressMarker) {
                    isActivated = true;
                }

                yield return null;
            }

            //Loading the next scene is done, but we are still at the real limit
            //We still wanna do the transition so we animate it manually
            DOTween.To(() => realProgressLimit, x => realProgressLimit = x, 1f, fakeLoadingTime)
                .OnComplete(OnProgressFull);
        }

        void Update() {
            if (isActivated) view.UpdateProgress(realProgressLimit);
        }

        void OnProgressFull() {
            if (Blackboard.Player.IsFirstTimeUser) {
                Blackboard.Player.firstTimeLoginDate = DateTime.UtcNow;
                AppEvents.BroadcastNewSession();
                DisclaimerMenu.Open(OnDisclaimerConfirm);
            } else {
                OnLoadingComplete();
            }
        }

        void OnDisclaimerConfirm() {
            OnLoadingComplete();
        }

        void OnLoadingComplete() {
            AppEvents.BroadcastTitleLoadingComplete();
            view.ActivatePrompt();
            view.clickableArea.OnClickAsObservable()
                .TakeUntilDisable(this)
                .Subscribe(_ => asyncOp.allowSceneActivation = true);
        }


        public override void OnBackPressed() { }
    }
}
