/*
 * Draws one jump-charge slot as an image whose fill amount tracks progress and whose color shows
 * whether the slot is full.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    public class JumpChargeItemView : MonoBehaviour
    {
        public Image fill;

        public Color filled;
        public Color recharging;

        /// <summary>
        /// Reading returns the image's current fillAmount; writing also recolors the slot.
        /// </summary>
        public float Fill
        {
            get { return fill.fillAmount; }
            set { SetFill(value); }
        }

        public void Initialize()
        {
            Fill = 0;
        }

        /// <summary>
        /// Only a value of 1 or more counts as full. For example 0.99 stays in the recharging
        /// color, while 1 switches to the filled color.
        /// </summary>
        private void SetFill(float points)
        {
            fill.fillAmount = points;
            if (points >= 1)
                fill.color = filled;
            else
                fill.color = recharging;
        }
    }
}
