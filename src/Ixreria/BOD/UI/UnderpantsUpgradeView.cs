/*
 * Panel for the selected underpants, showing the upgrade list when it is unlocked and the unlock
 * view otherwise. Awake turns each item's upgrade click, and each toggle switching on, into index
 * streams read through OnUpgradeClicked and OnInfoClicked. ChangeView rebinds the items to the
 * underpants' modifiers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using UniRx;
using Sirenix.OdinInspector;
using UnityEngine.TextCore;

namespace Ixreria.BOD.UI
{
    public class UnderpantsUpgradeView : MonoBehaviour
    {
        [Title("Components")]        
        public GameObject upgradeView;
        public GameObject unlockView;
        public UnderpantsUpgradeItemView[] items;

        Subject<int> onUpgradeClicked;
        Subject<int> onInfoClicked;


        void Awake()
        {
            for (int i = 0; i < items.Length; i++) {
                // C# shares one loop variable across a for loop, so capturing i directly would
                // make every callback see its final value.
                int idx = i;
                
                items[idx].upgradeButton
                            .OnClickAsObservable()
                            .TakeUntilDestroy(items[i])
                            .Subscribe(_ => {
                                // The subjects are created only on first request, so clicks made
                                // before anyone subscribes are dropped.
                                if (onUpgradeClicked != null)
                                    onUpgradeClicked.OnNext(idx);
                            });

                items[idx].selectedToggle
                            .OnValueChangedAsObservable()
                            .Where(val => val)
                            .TakeUntilDestroy(items[i])
                            .Subscribe(_ => {
                                if (onInfoClicked != null)
                                    onInfoClicked.OnNext(idx);
                            });
            }
        }

        public void ChangeView(Underpants underpants)
        {
            var activeState = underpants.isUnlocked.Value;
            
            SetUpgradeView(activeState);
            
            if (activeState) {
                // items needs at least as many entries as modifiers; items beyond that count keep
                // their earlier binding, as do all items when the underpants is locked.
                for (int i = 0; i < underpants.modifiers.Length; i++)
                {
                    items[i].Initialize(underpants.modifiers[i]);
                }
            }
        }

        void SetUpgradeView(bool isActive)
        {
            upgradeView.SetActive(isActive);
            unlockView.SetActive(!isActive);
        }

        public IObservable<int> OnUpgradeClicked()
        {
            return onUpgradeClicked ?? (onUpgradeClicked = new Subject<int>());
        }

        public IObservable<int> OnInfoClicked()
        {
            return onInfoClicked ?? (onInfoClicked = new Subject<int>());
        }
    }
}
