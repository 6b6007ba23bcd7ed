/*
 * Switches a localized description between the term it had at Awake and a per-attribute
 * description term. After each change it restarts the TMProRunningText on the same object.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD
{
    public class WardrobeView : MonoBehaviour
    {
        public Localize upgradeDesc;
        public Button backButton;
        string defaultTerm;

        void Awake()
        {
            defaultTerm = upgradeDesc.Term;
        }

        public void ShowDefault()
        {
            upgradeDesc.SetTerm(defaultTerm);
            upgradeDesc.GetComponent<TMProRunningText>().Run();
        }

        public void ShowDescription(UnderpantsModifier modifier)
        {
            // An underpantsAttr of X gives the term "Dynamic/X_desc".
            upgradeDesc.SetTerm("Dynamic/" + modifier.underpantsAttr + "_desc");
            upgradeDesc.GetComponent<TMProRunningText>().Run();
        }
    }
}
