/*
 * Callers pass a list to Construct and listen on OnItemClickedAsObservable. The single subject
 * outlives rebuilds, so one subscription keeps working across Construct calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

using Sirenix.OdinInspector;

namespace Ixreria.BOD.UI
{
    /// <summary>
    /// Table of the upgrades of one type: each Construct replaces the items, and a click on an
    /// item's button reports its upgrade.
    /// </summary>
    public class UpgradeSelectTableView : MonoBehaviour
    {
        [BoxGroup("Components")]
        public UpgradeSelectItemView itemPrefab;
        [BoxGroup("Components")]
        public Transform contentParent;

        List<UpgradeSelectItemView> items = new List<UpgradeSelectItemView>();
        Subject<UpgradeData> onItemClicked = new Subject<UpgradeData>();

        public void Construct(List<UpgradeData> upgrades)
        {
            // Destroying the old items also ends their click subscriptions through
            // TakeUntilDestroy.
            foreach (var item in items)
                Destroy(item.gameObject);
            items.Clear();

            foreach (var upgrade in upgrades) {
                // An empty list leaves the table empty.
                var newItem = Instantiate(itemPrefab, contentParent);
                newItem.name = upgrade.upgradeName;
                newItem.Construct(upgrade);

                // The lambda captures this iteration's upgrade, so each button reports its own
                // row.
                newItem.button.OnClickAsObservable()
                              .TakeUntilDestroy(newItem)
                              .Subscribe(_ => onItemClicked.OnNext(upgrade));

                items.Add(newItem);
            }
        }

        public IObservable<UpgradeData> OnItemClickedAsObservable()
        {
            return onItemClicked;
        }
    }
}
