/*
 * Splash view: Initialize takes the Animator that sits beside the event listener, and FadeOut
 * plays its ixreriaFadeOut state, so Initialize must be called before FadeOut.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD.UI {
    public class SplashScreenView : MonoBehaviour {
        public AnimationEventListener eventListener;

        [ReadOnly]
        public Animator               clip;

        public void Initialize() {
            clip = eventListener.GetComponent<Animator>();
        }

        public void FadeOut() {
            clip.Play("ixreriaFadeOut");
        }
    }
}
