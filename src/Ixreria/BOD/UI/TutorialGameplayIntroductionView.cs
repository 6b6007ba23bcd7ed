/*
 * Empty component that serves as the view type for the introduction menu.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class TutorialGameplayIntroductionView : MonoBehaviour 
    {
        
    }
}
