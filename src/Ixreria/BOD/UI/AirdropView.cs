using System;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    /// <summary>
    /// Main-menu airdrop widget: the button can be tapped once the airdrop is ready; until then the
    /// time left counts down.
    /// </summary>
    public class AirdropView : MonoBehaviour
    {
        public Button openAirdropButton;
        public RectTransform panelParent;
        public GameObject readyBadge;
        public TextMeshProUGUI timeLeft;

        private LootboxGiver lootboxGiver;

        /// <summary>
        /// Opening an airdrop refreshes the widget at once; the countdown follows every frame.
        /// </summary>
        public void Initialize(LootboxGiver lootboxGiver)
        {
            this.lootboxGiver = lootboxGiver;
            lootboxGiver.OnAirdropOpen().TakeUntilDisable(this).Subscribe(_ => Refresh());
            Refresh();
        }

        void Update()
        {
            Refresh();
        }

        /// <summary>
        /// The tutorial airdrop counts down its own, shorter cooldown.
        /// </summary>
        private void Refresh()
        {
            bool isReady = lootboxGiver.IsAirdropReady;
            openAirdropButton.interactable = isReady;
            readyBadge.SetActive(isReady);
            timeLeft.gameObject.SetActive(!isReady);

            if (!isReady)
            {
                TimeSpan left = lootboxGiver.isUseTutorialAirdropTime
                    ? lootboxGiver.TutorialAirdropTimeLeft
                    : lootboxGiver.AirdropTimeLeft;
                timeLeft.text = left.ToString(@"hh\:mm\:ss");
            }
        }
    }
}
