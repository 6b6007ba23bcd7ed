/*
 * Shows one upgrade modifier: its localized name, its level over the maximum, its price and
 * progress, and either the upgrade button or a max banner. Initialize disposes earlier
 * subscriptions, resets the toggle to off and subscribes to the coin balance and the modifier's
 * level. The button's state therefore follows both coins and level.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UniRx;
using Sirenix.OdinInspector;
using I2.Loc;

namespace Ixreria.BOD.UI
{
    public class UnderpantsUpgradeItemView : MonoBehaviour
    {
        [Title("Components")]
        public Localize upgradeName;
        public TextMeshProUGUI level;
        public TextMeshProUGUI price;
        public Slider progress;
        public Button upgradeButton;
        public Button infoButton;
        public Toggle selectedToggle;
        public GameObject maxBanner;
        
        CompositeDisposable disposables = new CompositeDisposable();
        UnderpantsModifier modifier;


        public void Initialize(UnderpantsModifier modifier)
        {
            this.modifier = modifier;

            // Dropping old subscriptions stops a previously bound modifier from updating this item
            // after it is rebound to other underpants.
            if (disposables != null && !disposables.IsDisposed)
                disposables.Dispose();
            disposables = new CompositeDisposable();

            InitializeView();
            SubscribeObservables();
        }

        void InitializeView()
        {
            upgradeName.SetTerm($"Dynamic/{modifier.underpantsAttr}_name");
            selectedToggle.isOn = false;
        }

        void SubscribeObservables()
        {
            Blackboard.Inventory.coins
                                .TakeUntilDisable(this)
                                .Subscribe(OnCoinsChanged)
                                .AddTo(disposables);

            modifier.level
                       .TakeUntilDisable(this)
                       .Subscribe(OnLevelChanged)
                       .AddTo(disposables);
        }

        void OnCoinsChanged(float value)
        {
            UpdateUpgradeButton();
        }

        void OnLevelChanged(int lv)
        {
            // Example: level 3 of max 10 shows "03/10" with progress 0.3; the price uses the
            // current culture's group separators and no decimals.
            level.text = $"{lv.ToString("00")}/{modifier.MaxLevel}";
            price.text = $"{modifier.UpgradePrice:n0}";
            progress.value = (float)modifier.level.Value / modifier.MaxLevel;

            UpdateUpgradeButton();
        }

        void UpdateUpgradeButton()
        {
            upgradeButton.interactable = modifier.IsPurchasable;
            upgradeButton.gameObject.SetActive(!modifier.IsMaxed);
            maxBanner.SetActive(modifier.IsMaxed);
        }
    }
}
