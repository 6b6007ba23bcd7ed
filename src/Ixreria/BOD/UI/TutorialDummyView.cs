/*
 * Holds the dummy tutorial's button reference; the menu calls Initialize each time it is enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    public class TutorialDummyView : MonoBehaviour
    {
        public Button dummyButton;
        
        #region Methods
        public void Initialize()
        {
            
        }
        #endregion Methods
    }
}
