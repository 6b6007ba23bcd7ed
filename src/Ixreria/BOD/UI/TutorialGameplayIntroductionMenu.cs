/*
 * Only references its view; OnBackPressed is overridden with an empty body, so back presses leave
 * this menu open.
 */
using Ixreria;
using UnityEngine;

namespace Ixreria.BOD.UI
{
    public class TutorialGameplayIntroductionMenu : MenuSystem.Menu<TutorialGameplayIntroductionMenu>
    {
        public TutorialGameplayIntroductionView view;
        
        public override void OnBackPressed()
        {
            //for compatibility with menu system
        }
    }
}
