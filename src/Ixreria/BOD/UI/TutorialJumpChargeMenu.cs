/*
 * Jump-charge tutorial menu: the view starts itself on enable, FadeOut closes the menu after the
 * view's fade, and back presses are ignored.
 */
using Ixreria;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    public class TutorialJumpChargeMenu : MenuSystem.Menu<TutorialJumpChargeMenu>
    {
        public TutorialJumpChargeView view;
     
        #region Public Static Methods
        public static void FadeOut()
        {
            Instance.view.FadeOut(Close);
        }
        
        #endregion Public Static Methods
        
        public override void OnBackPressed()
        {
            //for compatibility with menu system
        }
    }
}
