// Stand-in for UniRx's UnityUI observables, written against Unity's own UI events (Button.onClick, Toggle.onValueChanged).
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static class UnityUIComponentExtensions
    {
        /// <summary>Emits on each click of the button until unsubscribed.</summary>
        public static IObservable<Unit> OnClickAsObservable(this Button button) => Rx.Create<Unit>(observer =>
        {
            UnityAction handler = () => observer.OnNext(Unit.Default);
            button.onClick.AddListener(handler);
            return () => button.onClick.RemoveListener(handler);
        });

        /// <summary>Emits the current isOn at once, then each change.</summary>
        public static IObservable<bool> OnValueChangedAsObservable(this Toggle toggle) => Rx.Create<bool>(observer =>
        {
            UnityAction<bool> handler = observer.OnNext;
            toggle.onValueChanged.AddListener(handler);
            observer.OnNext(toggle.isOn);
            return () => toggle.onValueChanged.RemoveListener(handler);
        });
    }
}
