/*
 * Runs the splash sequence from animation events. A WhiteScreen event asks CrossPromoteManager to
 * show consent, and any other event invokes the completion callback and closes the menu. The
 * consent callback only sets a flag; the next Update clears it and starts the view's fade-out, so
 * the fade always begins from the frame loop.
 */
using System;
using Ixreria.MenuSystem;
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD.UI {
    public class SplashScreenMenu : Menu<SplashScreenMenu> {
        public SplashScreenView view;

        Action completeCallback;

        bool consentApproved;

        public static void Open(Action callback) {
            Open();
            Instance.view.Initialize();
            Instance.completeCallback = callback;
        }

        void OnEnable() {
            // The handler is added on enable and removed on disable, so events arrive only while
            // the menu is active.
            view.eventListener.onRaiseEventE += OnAnimationEvent;
        }

        void OnDisable() {
            view.eventListener.onRaiseEventE -= OnAnimationEvent;
        }

        void Update() {
            if (consentApproved) {
                consentApproved = false;
                view.FadeOut();
            }
        }

        void OnAnimationEvent(AnimationEventType eventType) {
            if (eventType == AnimationEventType.WhiteScreen) {
                CrossPromoteManager.Instance.ShowConsent(OnConsentApproved);
            } else {
                ChangeToTitleScreen();
            }
        }

        void OnConsentApproved() {
            consentApproved = true;
        }

        void ChangeToTitleScreen() {
            completeCallback?.Invoke();
            Close();
        }

        public override void OnBackPressed() { }
    }
}
