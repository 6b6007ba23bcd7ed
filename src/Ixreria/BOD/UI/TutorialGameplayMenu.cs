/*
 * Static entry points for the gameplay tutorial overlay. FadeIn opens the menu and starts the view
 * with the given tutorial type, and FadeOut closes the menu only after the view's fade has
 * finished.
 */
using Ixreria.MenuSystem;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD.UI
{
    public class TutorialGameplayMenu : Menu<TutorialGameplayMenu>
    {
        public TutorialGameplayView view;
        
        public override void OnBackPressed()
        {
            //for compatibility with menu system
        }
        #region Public Static Methods
        public static void FadeIn(GameplayTutorialType __type)
        {
            Open();
            Instance.view.Initialize(__type);
        }
        
        public static void FadeOut()
        {
            // Needs an open instance, so FadeIn must have been called first.
            Instance.view.FadeOut(Close);
        }
        #endregion Public Static Methods
        
        #region Private Methods
        void OnClose()
        {
            Close();
        }
        #endregion Private Methods
    }
}
