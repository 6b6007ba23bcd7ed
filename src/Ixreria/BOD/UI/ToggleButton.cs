/*
 * Keeps a two-state toggle in step with a shared reactive bool: Initialize subscribes to the bool
 * to move and reskin the knob on each change, and forwards each click on the button area to
 * OnClicked subscribers with a tap sound. The click never flips the bool itself; an OnClicked
 * subscriber must change it.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;

namespace Ixreria.BOD.UI
{
    /// <summary>
    /// Button that toggles between two icons
    /// </summary>
    public class ToggleButton : MonoBehaviour
    {
        public Image toggleItem;
        public RectTransform positionLeft;
        public RectTransform positionRight;
        public Sprite leftSprite;
        public Sprite rightSprite;
        public Button clickableArea;

        // Flag variable that represents the toggle state
        BoolReactiveProperty flag;

        // Delegate when button is clicked
        Subject<Unit> onClicked;


        public void Initialize(BoolReactiveProperty flag)
        {
            this.flag = flag;
            // The subscription ends when this component is disabled.
            flag.TakeUntilDisable(this)
                .Subscribe(OnToggle);

            clickableArea.OnClickAsObservable()
                .TakeUntilDisable(this)
                .Subscribe(_ => {
                    if (onClicked != null)
                        onClicked.OnNext(Unit.Default);
                    AudioPlayer.Instance.PlaySFX(SfxGame.buttonTap);
                });
        }

        void OnToggle(bool flag)
        {
            if (flag) {
                toggleItem.GetComponent<RectTransform>().anchoredPosition = positionRight.anchoredPosition;
                toggleItem.sprite = rightSprite;
            } else {
                toggleItem.GetComponent<RectTransform>().anchoredPosition = positionLeft.anchoredPosition;
                toggleItem.sprite = leftSprite;
            }
        }

        public IObservable<Unit> OnClicked()
        {
            // The subject is created on first request, so clicks before anyone calls OnClicked are
            // dropped, because onClicked is still null.
            return onClicked ?? (onClicked = new Subject<Unit>());
        }


    }
}
