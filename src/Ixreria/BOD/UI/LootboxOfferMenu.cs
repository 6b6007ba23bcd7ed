/*
 * Offers a free lootbox in return for watching a video ad. On enable it slides the panel in and
 * subscribes to the open and close buttons. A successful ad opens the lootbox menu with one
 * lootbox. That menu's completion callback is this menu's OnBackPressed, so finishing the reveal
 * also closes the offer and runs the stored close callback.
 */
using System;
using Ixreria.MenuSystem;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class LootboxOfferMenu : Menu<LootboxOfferMenu>
    {
        public LootboxOfferView view;

        private Action closeCallback;

        /// <summary>
        /// The callback is stored on Instance after the base Open shows the menu.
        /// </summary>
        public static void Open(Action callback)
        {
            Open();
            Instance.closeCallback = callback;
        }

        private void OnEnable()
        {
            Initialize();
        }

        public void Initialize()
        {
            view.Initialize();
            SubscribeObservables();
        }

        private void SubscribeObservables()
        {
            view.openButton.OnClickAsObservable().TakeUntilDisable(this).Subscribe(_ => OnOpenClicked());
            view.closeButton.OnClickAsObservable().TakeUntilDisable(this).Subscribe(_ => OnBackPressed());
        }

        private void OnOpenClicked()
        {
            AdsManager.ShowVideoAds(OnWatchAdsCompleted);
        }

        /// <summary>
        /// A failed ad leaves the offer open so the player can try again or close it.
        /// </summary>
        private void OnWatchAdsCompleted(bool isSuccess)
        {
            if (isSuccess)
            {
                LootboxMenu.Open(Blackboard.LootboxGiver.OpenLootbox(1), OnBackPressed);
            }
        }


        /// <summary>
        /// The close button also routes here, so both paths close the menu and then run the
        /// callback.
        /// </summary>
        public override void OnBackPressed()
        {
            Close();
            closeCallback?.Invoke();
        }
    }
}
