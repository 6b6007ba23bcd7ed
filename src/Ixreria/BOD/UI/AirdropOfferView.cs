/*
 * Holds the two claim buttons that AirdropOfferMenu subscribes to.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    public class AirdropOfferView : MonoBehaviour
    {
        public Button openWithAdsButton;
        public Button openNormalButton;
    }
}
