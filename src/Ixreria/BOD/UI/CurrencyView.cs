/*
 * Currency display: the coin and gem texts follow the inventory's values while the view is enabled.
 */
using TMPro;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD.UI {
    public class CurrencyView : MonoBehaviour {
        public TextMeshProUGUI coins;
        public TextMeshProUGUI gems;

        public void Initialize(Inventory inventory) {
            inventory.coins
                .TakeUntilDisable(this)
                .Subscribe(amt => coins.text = amt.ToString("N0"));
            inventory.gems
                .TakeUntilDisable(this)
                .Subscribe(amt => gems.text = amt.ToString("N0"));
        }
    }
}
