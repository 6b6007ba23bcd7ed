/*
 * Tab header for one upgrade type: the title is the enum name, and SetHighlight tints the image
 * white when lit and grey otherwise; Construct starts it unlit.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    public class UpgradeTabItemView : MonoBehaviour
    {
        public TextMeshProUGUI title;
        public Button button;
        public Image image;

        public void Construct(UpgradeType type)
        {
            title.text = type.ToString();

            SetHighlight(false);
        }

        public void SetHighlight(bool isLit)
        {
            if(isLit)
                image.color = Color.white;
            else
                image.color = Color.grey;
        }
    }
}
