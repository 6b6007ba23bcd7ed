/*
 * Provides the offer buttons and slides the panel to anchored x = 0 over 0.3s when initialized.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    public class LootboxOfferView : MonoBehaviour
    {
        public Button openButton;
        public Button closeButton;
        public RectTransform panel;

        public void Initialize()
        {
            panel.DOAnchorPosX(0, .3f);
        }
    }
}
