/*
 * Wardrobe screen: on each enable it binds to the blackboard's underpants list, shows the indexed
 * underpants in the upgrade panel, builds the carousel and shows the default view. It then handles
 * four events. An upgrade click buys a level and a toggle shows a modifier's description. A
 * carousel selection switches the active underpants, and back opens the main menu.
 */
using UniRx;
using Ixreria.MenuSystem;
using System.Collections.Generic;

namespace Ixreria.BOD.UI
{
    public class WardrobeMenu : Menu<WardrobeMenu>
    {
        public WardrobeView wardrobeView;
        public UnderpantsUpgradeView upgradeView;
        public UnderpantsSelectionView selectionView;
        List<Underpants> underpants;

        /// <summary>
        /// Index into underpants shared by every handler; it keeps its value across re-enables
        /// until the selection stream sets it.
        /// </summary>
        int activeIndex;

        Underpants activeUdp => underpants[activeIndex];

        void OnEnable()
        {
            Initialize(Blackboard.Instance.underpants);
        }

        void Initialize(List<Underpants> underpants)
        {
            this.underpants = underpants;

            InitializeView();
            SubscribeObservables();
        }

        void InitializeView()
        {
            upgradeView.ChangeView(activeUdp);
            selectionView.Initialize(underpants);
            wardrobeView.ShowDefault();
        }

        void SubscribeObservables()
        {
            upgradeView.OnUpgradeClicked()
                       .TakeUntilDisable(this)
                       .Subscribe(OnUpgradeClicked);
            upgradeView.OnInfoClicked()
                       .TakeUntilDisable(this)
                       .Subscribe(OnInfoClicked);

            wardrobeView.backButton
                        .OnClickAsObservable()
                        .TakeUntilDisable(this)
                        .Subscribe(_ => OnBackPressed());
            
            // The selection property pushes its current value on subscribe, so activeIndex matches
            // the carousel straight away.
            selectionView.selection
                                .TakeUntilDisable(this)
                                .Subscribe(OnSelectionChanged);
        }

        void OnUpgradeClicked(int idx)
        {
            var modifier = activeUdp.modifiers[idx];
            
            // IsPurchasable gates the spend, so no coins are taken when the modifier cannot be
            // bought.
            if (modifier.IsPurchasable) {
                Blackboard.Inventory.Spend(Currency.Coins, modifier.UpgradePrice);
                activeUdp.modifiers[idx].IncrementLevel();
                AudioPlayer.Instance.PlaySFX(SfxGame.coin_single);
            }
        }

        void OnInfoClicked(int idx)
        {
            wardrobeView.ShowDescription(activeUdp.modifiers[idx]);
        }

        void OnSelectionChanged(int idx)
        {
            activeIndex = idx;
            
            // change upgrade panel
            upgradeView.ChangeView(activeUdp);
            wardrobeView.ShowDefault();
        }

        public override void OnBackPressed() => MainMenu.Open();
    }
}
