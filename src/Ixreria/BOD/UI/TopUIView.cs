/*
 * Top bar view: passes the inventory to the currency display and writes each booster count into
 * the text at the same index whenever the count changes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Newtonsoft.Json;
using UniRx;

namespace Ixreria.BOD.UI {
    public class TopUIView : MonoBehaviour {
        public CurrencyView currency;
        public TextMeshProUGUI[] boosterAmounts;

        public Button settingsButton;

        Inventory inventory;

        public void Initialize(Inventory inventory) {
            this.inventory = inventory;
            currency.Initialize(inventory);
            SubscribeObservables();
        }

        void SubscribeObservables() {
            for (var i = 0; i < inventory.boosters.Length; i++) {
                // Copying i gives each closure its own index; if the closures captured the shared
                // loop variable, every callback would see its final value. boosterAmounts needs at
                // least as many entries as inventory.boosters.
                var idx = i;
                inventory.boosters[i]
                    .TakeUntilDisable(this)
                    .Subscribe(amt => OnBoosterAmountChanged(idx, amt));
            }
        }

        void OnBoosterAmountChanged(int idx, int amt) {
            boosterAmounts[idx].text = amt.ToString();
        }
    }

}
