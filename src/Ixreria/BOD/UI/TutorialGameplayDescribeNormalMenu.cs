/*
 * Menu shell that only references its view; the empty OnBackPressed override makes back presses do
 * nothing here.
 */
using Ixreria;
using UnityEngine;

namespace Ixreria.BOD.UI
{
    public class TutorialGameplayDescribeNormalMenu : MenuSystem.Menu<TutorialGameplayDescribeNormalMenu>
    {
        public TutorialGameplayDescribeNormalView view;
        
        public override void OnBackPressed()
        {
            //for compatibility with menu system
        }
    }
}
