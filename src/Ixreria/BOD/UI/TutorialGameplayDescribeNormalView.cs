/*
 * Component with no members, used as the view type of its menu.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class TutorialGameplayDescribeNormalView : MonoBehaviour 
    {
        
    }
}
