/*
 * Construct builds one tab per index below upgrade.typesAmt and lights activeType. Callers move
 * the light with ActivateTab and hear clicks through OnItemClickedAsObservable, whose subject
 * every tab shares.
 */
using System;
using UnityEngine;
using UniRx;

using Sirenix.OdinInspector;

namespace Ixreria.BOD.UI
{
    /// <summary>
    /// One tab per UpgradeType, in enum order; a click on a tab's button reports its type, and only
    /// the active tab is lit.
    /// </summary>
    public class UpgradeTabView : MonoBehaviour
    {
        [BoxGroup("Components")]
        public UpgradeTabItemView itemPrefab;
        [BoxGroup("Components")]
        public Transform contentParent;

        UpgradeTabItemView[] items;
        Subject<UpgradeType> onItemClicked = new Subject<UpgradeType>();

        public void Construct(Upgrade upgrade, UpgradeType activeType)
        {
            // With typesAmt 3, indices 0 to 2 cast to Launch, Roll and Coins.
            items = new UpgradeTabItemView[upgrade.typesAmt];
            for (int i = 0; i < items.Length; i++) {
                // type is declared inside the loop, so each tab's handler reports its own type.
                var type = (UpgradeType)i;
                var newItem = Instantiate(itemPrefab, contentParent);
                newItem.name = type.ToString();
                newItem.Construct(type);

                newItem.button.OnClickAsObservable()
                              .TakeUntilDestroy(newItem)
                              .Subscribe(_ => onItemClicked.OnNext(type));

                items[i] = newItem;
            }

            ActivateTab(activeType);
        }

        /// <summary>
        /// Needs Construct to have run first, since items is only set there.
        /// </summary>
        public void ActivateTab(UpgradeType type)
        {
            for (int i = 0; i < items.Length; i++)
                items[i].SetHighlight((UpgradeType)i == type);
        }

        public IObservable<UpgradeType> OnItemClickedAsObservable()
        {
            return onItemClicked;
        }
    }
}
