/*
 * Tutorial menu shell that calls its view's Initialize on every enable and ignores back presses
 * through an empty OnBackPressed override.
 */
using UnityEngine;

using Ixreria;


namespace Ixreria.BOD.UI
{
    public class TutorialDummyMenu : MenuSystem.Menu<TutorialDummyMenu>
    {
        public TutorialDummyView view;
        
        #region Event Methods
        void OnEnable() 
        {
            view.Initialize();
        }
        #endregion Event Methods
        
        void OnClick() 
        {
            
        }

        #region Menu Methods
        public override void OnBackPressed()
        {
        }
        #endregion Menu Methods
    }
}
