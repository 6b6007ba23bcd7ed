/*
 * Runs the upgrade screen: Construct stores the manager, fills the table and tabs for the current
 * type and subscribes to item clicks, tab clicks and the description's upgrade button. Picking an
 * item makes it active and shows its details. A tab change rebuilds the table and selects its
 * first upgrade; the upgrade button buys one level when affordable.
 */
using UnityEngine;
using UniRx;
using Sirenix.OdinInspector;

namespace Ixreria.BOD.UI
{
    public class UpgradeMenu : MonoBehaviour
    {
        public UpgradeSelectTableView tableView;
        public UpgradeDescriptionView descView;
        public UpgradeTabView tabView;

        Upgrade upgradeMgr;
        UpgradeData activeUpgrade;
        /// <summary>
        /// This starts at the enum's default value, which decides the first table and tab shown.
        /// </summary>
        UpgradeType activeType;


        public void Construct(Upgrade upgradeMgr)
        {
            this.upgradeMgr = upgradeMgr;
            Initialize();
        }

        void Initialize()
        {
            tableView.Construct(upgradeMgr.GetUpgrades(activeType));
            tabView.Construct(upgradeMgr, activeType);

            SubscribeEvents();
        }

        void SubscribeEvents()
        {
            tableView.OnItemClickedAsObservable()
                            .TakeUntilDisable(tableView)
                            .Subscribe(OnUpgradeItemClicked);

            tabView.OnItemClickedAsObservable()
                            .TakeUntilDisable(tabView)
                            .Subscribe(OnTabClicked);

            descView.upgradeButton.OnClickAsObservable()
                                        .TakeUntilDisable(descView)
                                        .Subscribe(_ => OnUpgradeClicked());
        }

        void OnUpgradeItemClicked(UpgradeData upgrade)
        {
            activeUpgrade = upgrade;
            descView.Construct(upgrade);
        }

        void OnUpgradeClicked()
        {
            // activeUpgrade is set only when an item is picked; a level is bought with the coins
            // that the panel shows as its cost.
            var cost = activeUpgrade.Cost();
            // Coins are checked before spending, and a maxed upgrade is never charged.
            if (!activeUpgrade.isMax && Blackboard.Inventory.coins.Value >= cost) {
                Blackboard.Inventory.Spend(Currency.Coins, cost);
                activeUpgrade.IncrementLevel();
            }
        }

        void OnTabClicked(UpgradeType type)
        {
            // Clicking the tab that is already active does nothing, so the table is not rebuilt.
            if(activeType != type) {
                activeType = type;

                var upgrades = upgradeMgr.GetUpgrades(activeType);
                tableView.Construct(upgrades);
                tabView.ActivateTab(type);
                // Each type needs at least one upgrade here, because upgrades[0] is read without a
                // check.
                OnUpgradeItemClicked(upgrades[0]);
            }
        }
    }
}
