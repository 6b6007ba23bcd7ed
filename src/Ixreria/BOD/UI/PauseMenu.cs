/*
 * In-game pause menu with music and sound toggles, resume and return home. The static Open shows
 * the menu and stores close and quit callbacks on Instance. On enable it takes the shared Settings
 * from the Blackboard singleton, sets up the view with it and subscribes to the controls until
 * disabled. Toggles change Settings directly. Resume is handled as back input, which runs the
 * close callback and then closes. Home runs the quit callback and then closes.
 */
using Ixreria.MenuSystem;
using System;
using UnityEngine;
using UniRx;

namespace Ixreria.BOD.UI
{
	public class PauseMenu : Menu<PauseMenu>
	{
        public PauseView view;
        
        private Settings settings;
        private System.Action closeCallback;
        private System.Action quitCallback;

        public static void Open(Action onClose, Action onQuit)
        {
            Open();
            Instance.closeCallback = onClose;
            Instance.quitCallback = onQuit;
        }

        void OnEnable()
        {
            Initialize(MonoBehaviourSingleton<Blackboard>.Instance.settings);
        }

        private void Initialize(Settings settings)
        {
            this.settings = settings;
            InitializeView();
            SubscribeObservables();
        }

        private void InitializeView()
        {
            view.Initialize(settings);
        }

        private void SubscribeObservables()
        {
            view.bgm.OnClicked().TakeUntilDisable(this).Subscribe(_ => OnBgmClicked());
            view.sfx.OnClicked().TakeUntilDisable(this).Subscribe(_ => OnSfxClicked());
            view.resumeButton.OnClickAsObservable().TakeUntilDisable(this).Subscribe(_ => OnBackPressed());
            view.homeButton.OnClickAsObservable().TakeUntilDisable(this).Subscribe(_ => OnHomeClicked());
        }

        private void OnBgmClicked()
        {
            settings.ToggleBGM();
        }

        private void OnSfxClicked()
        {
            settings.ToggleSFX();
        }

        /// <summary>
        /// The callback runs before Close, so it sees this menu still open; resume and back share
        /// this path.
        /// </summary>
        public override void OnBackPressed()
        {
            closeCallback?.Invoke();
            Close();
        }

        /// <summary>
        /// Like resume, the callback runs while the menu is still open, and a null callback just
        /// closes the menu.
        /// </summary>
        private void OnHomeClicked()
        {
            quitCallback?.Invoke();
            Close();
        }
    }
}
