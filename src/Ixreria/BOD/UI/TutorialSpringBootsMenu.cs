/*
 * Spring-boots tutorial menu: its OnEnable does no work because the view starts itself on enable.
 * FadeOut closes the menu after the view's fade, and back presses are ignored.
 */
using Ixreria;
using UnityEngine;

namespace Ixreria.BOD.UI
{
    public class TutorialSpringBootsMenu : MenuSystem.Menu<TutorialSpringBootsMenu>
    {
        public TutorialSpringBootsView view;
        
        void OnEnable()
        {
            
        }
     
        public override void OnBackPressed()
        {
            //for compatibility with menu system
        }
        #region Public Static Methods
        public static void FadeOut()
        {
            Instance.view.FadeOut(Close);
        }
        #endregion Public Static Methods
    }
}
