namespace Ixreria.BOD
{
    using UnityEngine;
    using UniRx;

    [System.Serializable]
    public class Inventory
    {
        #region Public Fields
        public InventoryState state;
        #endregion

        #region Constructors
        /// <summary>
        /// The fields share the same ReactiveProperty objects as the state, so changes made here
        /// reach the InventoryStateTracker and get saved.
        /// </summary>
        public Inventory(InventoryState state)
        {
            this.state = state;
            this.coins = state.coins;
            this.gems = state.gems;
            this.boosters = state.boosters;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets a currency value.
        /// </summary>
        /// <param name="currency">Currency.</param>
        public FloatReactiveProperty Get(Currency currency)
        {
            // Every currency other than Gems maps to coins.
            if (currency == Currency.Gems)
            {
                return gems;
            }

            return coins;
        }

        /// <summary>
        /// Add the specified currency and amount.
        /// </summary>
        /// <param name="currency">Currency.</param>
        /// <param name="amount">Amount.</param>
        public void Add(Currency currency, float amount)
        {
            var currencyProperty = Get(currency);
            // The total never drops below zero, so spending more than is held leaves 0 and is not
            // refused: 30 coins minus 50 gives 0.
            currencyProperty.Value = Mathf.Clamp(currencyProperty.Value + amount, 0, float.MaxValue);
        }

        /// <summary>
        /// Spend the specified currency and amount.
        /// </summary>
        /// <param name="currency">Currency.</param>
        /// <param name="amount">Amount.</param>
        public void Spend(Currency currency, float amount)
        {
            // Callers should check the balance themselves, because Add clamps at zero without
            // reporting the shortfall.
            this.Add(currency, -amount);
        }

        /// <summary>
        /// Determines whether this instance has booster the specified type.
        /// </summary>
        /// <param name="type">Type.</param>
        public bool HasBooster(BoosterType type)
        {
            // The booster type is used as an array index, so a type of 3 or more is out of range.
            return this.boosters[(int)type].Value > 0;
        }

        /// <summary>
        /// Adds the booster.
        /// </summary>
        /// <param name="type">Type.</param>
        public void AddBooster(BoosterType type, int amount)
        {
            var booster = this.boosters[(int)type];
            // The amount is not checked, so a negative value can take the count below zero.
            booster.Value += amount;
        }

        /// <summary>
        /// Uses the booster.
        /// </summary>
        /// <param name="type">Type.</param>
        public void UseBooster(BoosterType type)
        {
            if (HasBooster(type))
            {
                var booster = this.boosters[(int)type];
                booster.Value--;
            }
        }
        #endregion
        #region Properties
        public FloatReactiveProperty coins;
        public FloatReactiveProperty gems;
        public IntReactiveProperty[] boosters;
        #endregion
    }
}
