/*
 * Shows the airdrop offer and lets the player claim it either directly or after watching a video
 * ad. Each time the menu is enabled it subscribes to both buttons, and UniRx's TakeUntilDisable
 * ends those subscriptions when the menu is disabled, so reopening never stacks handlers. Both
 * choices close the menu first and then hand off to the lootbox menu with the result of opening
 * the airdrop.
 */
using Ixreria.MenuSystem;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class AirdropOfferMenu : Menu<AirdropOfferMenu>
    {
        public AirdropOfferView view;

        void OnEnable()
        {
            Initialize();
        }

        private void Initialize()
        {
            SubscribeObservables();
        }

        private void SubscribeObservables()
        {
            view.openNormalButton.OnClickAsObservable().TakeUntilDisable(this).Subscribe(_ => OnOpenOffer(false));
            view.openWithAdsButton.OnClickAsObservable().TakeUntilDisable(this).Subscribe(_ => OnOpenOffer(true));
        }

        /// <summary>
        /// The menu closes before the ad starts, so its button subscriptions end; the ad callback
        /// below is a plain method reference and still runs after that.
        /// </summary>
        private void OnOpenOffer(bool isWithAds)
        {
            Close();

            if (isWithAds)
            {
                AdsManager.ShowVideoAds(OnWatchAdsCompleted);
            }
            else
            {
                OpenLootbox(false);
            }
        }

        /// <summary>
        /// A failed or skipped ad grants nothing and does not reopen the offer.
        /// </summary>
        private void OnWatchAdsCompleted(bool isSuccess) 
        {
            if (isSuccess)
            {
                OpenLootbox(true);
            }
        }

        /// <summary>
        /// The flag is passed to OpenAirdrop unchanged, and no completion callback is given to the
        /// lootbox menu.
        /// </summary>
        private void OpenLootbox(bool isWithAds)
        {
            LootboxMenu.Open(Blackboard.LootboxGiver.OpenAirdrop(isWithAds), null);
        }

        /// <summary>
        /// Back input is ignored, so the player must choose one of the two buttons.
        /// </summary>
        public override void OnBackPressed()
        {
            /* do nothing*/
        }
    }
}
