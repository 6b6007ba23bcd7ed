/*
 * Adds press feedback to a Button. Pointer down shrinks it to 0.9 of its starting scale over 0.1
 * s, and pointer up scales it back. A click snaps it to the pressed size, bounces it back with an
 * elastic ease over one second and plays a sound effect. Each animation first kills the stored
 * tween, so this component's scale tweens never overlap. On every enable, the button's
 * interactable flag is taken from a feature unlock when one is set.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Ixreria.BOD
{
    [RequireComponent(typeof(Button))]
    public class ButtonExtension : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public Button button;
        public string clickedSfxName = "buttonTap";

        public GameFeature unlockedByFeature;

        /// <summary>
        /// Example: an initScale of (1,1,1) gives a pressed scale of (0.9,0.9,0.9).
        /// </summary>
        float downScale = 0.9f;

        Vector3 initScale;

        Tweener tween;


        void Awake()
        {
            // Captured once here, and every tween scales relative to it, so rescaling the object
            // after Awake is not picked up.
            initScale = transform.localScale;

            if (button == null)
            {
                Debug.LogWarning("Button component of this gameObject is not assigned!", gameObject);
                button = GetComponent<Button>();
            }
        }

        // Always check this object when enabled
        void OnEnable()
        {
            DetermineInteractable();
        }


        void DetermineInteractable()
        {
            // With None, whatever interactable state was set elsewhere is left as it is.
            if(unlockedByFeature != GameFeature.None)
            {
                button.interactable = Blackboard.Unlockables.HasFeature(unlockedByFeature);
            }
        }

        public void OnPointerDown(PointerEventData pointerEventData)
        {
            if (button.interactable)
            {
                KillTween();
                // Resetting first means a press that interrupts a running bounce still shrinks
                // from the rest size.
                transform.localScale = initScale;

                // Stored so that a fast release or click can kill it.
                tween = transform.DOScale(downScale * initScale, 0.1f);
            }
        }

        public void OnPointerUp(PointerEventData pointerEventData)
        {
            if (button.interactable)
            {
                KillTween();
                // Starts from the pressed scale, downScale times initScale.
                transform.localScale = downScale * initScale;

                tween = transform.DOScale(initScale, 0.1f);
            }

        }

        public void OnPointerClick(PointerEventData pointerEventData)
        {
            if (button.interactable)
            {
                KillTween();
                transform.localScale = downScale * initScale;
                tween = transform.DOScale(initScale, 1.0f).SetEase(Ease.OutElastic);
                MonoBehaviourSingleton<AudioPlayer>.Instance.PlaySFX(clickedSfxName);
            }
        }

        void KillTween()
        {
            if (tween != null && tween.IsActive())
                tween.Kill();
        }
    }
}
