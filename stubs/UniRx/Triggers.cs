// Stand-in for UniRx.Triggers: small MonoBehaviours, added on demand, whose Unity messages push into observables.
using System;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;
using RxSubject = System.Reactive.Subjects.Subject<UniRx.Unit>;

namespace UniRx.Triggers
{
    public class ObservableDestroyTrigger : MonoBehaviour
    {
        RxSubject onDestroy;
        bool destroyed;

        /// <summary>Emits once when the GameObject is destroyed, then completes; at once if that already happened.</summary>
        public IObservable<Unit> OnDestroyAsObservable() => destroyed ? Rx.Return(Unit.Default) : onDestroy ??= new RxSubject();

        void OnDestroy()
        {
            destroyed = true;
            onDestroy?.OnNext(Unit.Default);
            onDestroy?.OnCompleted();
        }
    }

    public class ObservableEnableTrigger : MonoBehaviour
    {
        RxSubject onDisable;

        public IObservable<Unit> OnDisableAsObservable() => onDisable ??= new RxSubject();

        void OnDisable() => onDisable?.OnNext(Unit.Default);
    }

    public class ObservableTrigger2DTrigger : MonoBehaviour
    {
        System.Reactive.Subjects.Subject<Collider2D> onTriggerEnter2D;

        public IObservable<Collider2D> OnTriggerEnter2DAsObservable() => onTriggerEnter2D ??= new System.Reactive.Subjects.Subject<Collider2D>();

        void OnTriggerEnter2D(Collider2D other) => onTriggerEnter2D?.OnNext(other);
    }

    public static class ObservableTriggerExtensions
    {
        static T Trigger<T>(GameObject gameObject) where T : Component
        {
            var trigger = gameObject.GetComponent<T>();
            return trigger != null ? trigger : gameObject.AddComponent<T>();
        }

        /// <summary>
        /// UniRx answers a null component with one immediate emission; this stub has no null check,
        /// so a null component throws here.
        /// </summary>
        internal static IObservable<Unit> OnDestroyAsObservable(this Component component) =>
            Trigger<ObservableDestroyTrigger>(component.gameObject).OnDestroyAsObservable();

        internal static IObservable<Unit> OnDisableAsObservable(this GameObject gameObject) =>
            Trigger<ObservableEnableTrigger>(gameObject).OnDisableAsObservable();

        /// <summary>Emits the other collider on each physics trigger enter of the component's GameObject.</summary>
        public static IObservable<Collider2D> OnTriggerEnter2DAsObservable(this Component component) =>
            component == null ? Rx.Empty<Collider2D>() : Trigger<ObservableTrigger2DTrigger>(component.gameObject).OnTriggerEnter2DAsObservable();
    }
}
