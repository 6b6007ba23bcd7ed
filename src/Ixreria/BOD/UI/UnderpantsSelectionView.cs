/*
 * Drives the underpants carousel: Initialize builds the slot views once, subscribes to the
 * selection index and shows the name for index 0. While enabled, ScrollSnap page changes are
 * written into selection, and each new selection starts a coroutine that sets the localized name
 * term. Disabling disposes the subscription; a later Initialize makes a new container.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

using UniRx;
using Sirenix.OdinInspector;
using I2.Loc;

namespace Ixreria.BOD.UI
{
    public class UnderpantsSelectionView : MonoBehaviour
    {
        [Title("Components")]
        public UnderpantsSelectionItemView itemPrefab;
        public ScrollSnap scrollSnap;
        public RectTransform contentParent;
        public Localize underpantsName;
        
        [Title("Items")]
        public UnderpantsSelectionItemView[] items;

        [Title("Variables")]
        public IntReactiveProperty selection = new IntReactiveProperty(0);
        CompositeDisposable disposables = new CompositeDisposable();
        List<Underpants> underpants;

        public void Initialize(List<Underpants> underpants)
        {
            this.underpants = underpants;

            InitializeItems(underpants);

            SubscribeObservers();
            OnSelectionChanged(0);
        }

        void OnEnable()
        {
            scrollSnap.onPageChange += OnScrollSnapPageChange;
        }

        void OnDisable()
        {
            scrollSnap.onPageChange -= OnScrollSnapPageChange;

            if (!disposables.IsDisposed)
                disposables.Dispose();
        }

        void SubscribeObservers()
        {
            if (disposables.IsDisposed)
                disposables = new CompositeDisposable();

            // A ReactiveProperty pushes its current value on subscribe, so OnSelectionChanged
            // already runs once here.
            selection.TakeUntilDisable(this)
                           .Subscribe(OnSelectionChanged)
                           .AddTo(disposables);
        }

        void InitializeItems(List<Underpants> underpants)
        {
            // Slots are built only on the first call, or not at all if items was filled in the
            // inspector; later calls keep the old slots even if the list changed.
            if (items != null && items.Length > 0)
                return;
            
            int count = underpants.Count;

            // dummy+ count + dummy2
            int total = count + 2;

            // Example: 3 underpants give 5 slots; slots 0 and 4 are empty, and slots 1 to 3 show
            // underpants[0] to underpants[2].
            items = new UnderpantsSelectionItemView[total];
            for (int i = 0; i < total; i++) {
                var newItem = Instantiate(itemPrefab, contentParent);

                // dummy placeholder
                if (i == 0 || i == total - 1)
                    newItem.Initialize(null);
                else
                    newItem.Initialize(underpants[i - 1]);

                items[i] = newItem;
            }
        }

        void OnScrollSnapPageChange(int newPage)
        {
            if (newPage != selection.Value)
                selection.Value = newPage;
        }

        void OnSelectionChanged(int selection)
        {
            StartCoroutine(ChangeUnderpantsName(underpants[selection].ID ?? ""));
        }

        IEnumerator ChangeUnderpantsName(string id)
        {
            string term = $"Dynamic/{id}";
            underpantsName.SetTerm(term);
            yield return new WaitForEndOfFrame();

            // override changes from [i2]
            underpantsName.SetTerm(term);
        }


    }
}
