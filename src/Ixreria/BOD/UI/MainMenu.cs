/*
 * Acts as the hub screen. On enable it takes the lootbox giver from the Blackboard singleton,
 * initializes the main and airdrop views, and subscribes to the wardrobe, play, feedback and
 * airdrop buttons until the menu is disabled. Each button opens another menu or an external page.
 * Play goes through the loading menu, and the airdrop button chooses between the ad offer and a
 * tutorial airdrop depending on an unlocked feature.
 */
using Ixreria.MenuSystem;
using UnityEngine;
using UniRx;
using Sirenix.OdinInspector;

namespace Ixreria.BOD.UI
{
    public class MainMenu : Menu<MainMenu>
    {
        [Title("Components")]
        public MainMenuView mainMenuView;
        public AirdropView airdropView;

        private LootboxGiver lootboxGiver;

        void OnEnable()
        {

            Initialize(MonoBehaviourSingleton<Blackboard>.Instance.lootboxGiver);
        }

        private void Initialize(LootboxGiver lootboxGiver)
        {
            this.lootboxGiver = lootboxGiver;
            mainMenuView.Initialize();
            airdropView.Initialize(lootboxGiver);
            SubscribeObservables();
        }

        private void SubscribeObservables()
        {
            mainMenuView.wardrobeButton.OnClickAsObservable().TakeUntilDisable(this).Subscribe(_ => OnWardrobeClicked());
            mainMenuView.playButton.OnClickAsObservable().TakeUntilDisable(this).Subscribe(_ => OnPlayClicked());
            mainMenuView.feedbackButton.OnClickAsObservable().TakeUntilDisable(this).Subscribe(_ => OnFeedbackClicked());
            airdropView.openAirdropButton.OnClickAsObservable().TakeUntilDisable(this).Subscribe(_ => OnAirdropClicked());
        }

        private void OnWardrobeClicked()
        {
            WardrobeMenu.Open();
        }

        /// <summary>
        /// Loading goes through LoadingMenu, which shows the loading screen while the named scene
        /// loads asynchronously.
        /// </summary>
        private void OnPlayClicked()
        {
            LoadingMenu.Open("TestSpawning");
        }

        private void OnAirdropClicked()
        {
            // Before the ad-offer feature is unlocked, the airdrop skips the offer and gives the
            // tutorial airdrop straight away, with no completion callback.
            if (Blackboard.Unlockables.HasFeature(GameFeature.AirdropAdsOffer))
            {
                AirdropOfferMenu.Open();
            }
            else
            { // open tutorial airdrop
                LootboxMenu.Open(Blackboard.LootboxGiver.OpenTutorialAirdrop(), null);
            }
        }

        /// <summary>
        /// Opens the feedback form in the system browser or external handler through
        /// Application.OpenURL.
        /// </summary>
        private void OnFeedbackClicked()
        {
            Application.OpenURL("https://forms.example/feedback");
        }

        /// <summary>
        /// Back on the main menu asks to exit through ExitGameMenu instead of closing this menu.
        /// </summary>
        public override void OnBackPressed()
        {
            ExitGameMenu.Open();
        }
    }
}
