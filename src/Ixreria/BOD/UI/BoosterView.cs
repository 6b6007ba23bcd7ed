/*
 * Shows three booster icons. On Initialize, it puts the grayscale material on each icon whose
 * booster the injected Booster reports as unavailable. Construct must run before Initialize,
 * because the availability checks read the booster that Construct stores. Icons are only grayed
 * here and never restored by this class.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace Ixreria.BOD.UI
{
    public class BoosterView : MonoBehaviour 
    {
        [TitleAttribute("Components")]
        public Image revive;
        public Image extraJump;
        public Image perfectLaunch;

        public Material grayscale;

        /// <summary>
        /// Set only through Construct; until then it is null, and reading any availability property
        /// throws.
        /// </summary>
        [TitleAttribute("Injectable Components")]
        Booster booster;

        bool HasPerfectLaunch => booster.IsBoosterAvailable(BoosterType.PerfectLaunch);
        bool HasRevive => booster.IsBoosterAvailable(BoosterType.Revive);
        bool HasExtraJump => booster.IsBoosterAvailable(BoosterType.ExtraJump);


        public void Construct(Booster booster)
        {
            this.booster = booster;
        }

        public void Initialize()
        {
            CheckBoosterAvailability();
        }

        void CheckBoosterAvailability()
        {
            if (!HasPerfectLaunch)
            {
                GrayscaleImage(BoosterType.PerfectLaunch);
            }

            if(!HasRevive)
            {
                GrayscaleImage(BoosterType.Revive);
            }

            if (!HasExtraJump)
            {
                GrayscaleImage(BoosterType.ExtraJump);
            }
        }

        // Temporary method; adjust boosters' sprites to grayscale if they are not available anymore.
        void GrayscaleImage(BoosterType booster)
        {
            // BoosterType values other than these three leave every icon unchanged.
            switch (booster)
            {
                case BoosterType.PerfectLaunch:
                    perfectLaunch.material = grayscale;
                    break;
                case BoosterType.Revive:
                    revive.material = grayscale;
                    break;
                case BoosterType.ExtraJump:
                    extraJump.material = grayscale;
                    break;
            }
        }
    }
}
