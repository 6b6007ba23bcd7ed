// Stand-in for UniRx: Unit, Subject, CompositeDisposable and the operators src/ calls, handed on to System.Reactive; time runs on the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using UnityEngine;
using UniRx.Triggers;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    [Serializable]
    public struct Unit : IEquatable<Unit>
    {
        public static readonly Unit Default = default;
        public bool Equals(Unit other) => true;
        public override bool Equals(object obj) => obj is Unit;
        public override int GetHashCode() => 0;
        public override string ToString() => "()";
    }

    public sealed class Subject<T> : IObserver<T>, IObservable<T>, IDisposable
    {
        readonly System.Reactive.Subjects.Subject<T> inner = new System.Reactive.Subjects.Subject<T>();
        public void OnNext(T value) => inner.OnNext(value);
        public void OnError(Exception error) => inner.OnError(error);
        public void OnCompleted() => inner.OnCompleted();
        public IDisposable Subscribe(IObserver<T> observer) => inner.Subscribe(observer);
        public void Dispose() => inner.Dispose();
    }

    /// <summary>Disposes everything added; once disposed, anything added later is disposed at once. Clear disposes and keeps it usable.</summary>
    public sealed class CompositeDisposable : IDisposable
    {
        readonly System.Reactive.Disposables.CompositeDisposable inner = new System.Reactive.Disposables.CompositeDisposable();
        public bool IsDisposed => inner.IsDisposed;
        public void Add(IDisposable item) => inner.Add(item);
        public void Clear() => inner.Clear();
        public void Dispose() => inner.Dispose();
    }

    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }
    }

    public static class Scheduler
    {
        /// <summary>Advanced by Time.unscaledDeltaTime on each frame.</summary>
        public static IScheduler MainThreadIgnoreTimeScale => FrameLoop.Unscaled;
    }

    /// <summary>
    /// A single-threaded scheduler whose clock the frame loop advances. Work is run at the first
    /// advance at which its due time is reached, earliest first (work it schedules that is already due runs in the same advance).
    /// </summary>
    internal sealed class FrameScheduler : IScheduler
    {
        static readonly DateTimeOffset Epoch = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
        readonly List<Item> items = new List<Item>();
        double seconds;
        long sequence;

        sealed class Item : IDisposable
        {
            public DateTimeOffset Due;
            public long Sequence;
            public Func<IDisposable> Run;
            public IDisposable Result;
            public bool Disposed;
            public void Dispose() { Disposed = true; Result?.Dispose(); }
        }

        public DateTimeOffset Now => Epoch + TimeSpan.FromTicks((long)Math.Round(seconds * TimeSpan.TicksPerSecond));

        public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action) =>
            Schedule(state, Now, action);

        public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action) =>
            Schedule(state, Now + (dueTime < TimeSpan.Zero ? TimeSpan.Zero : dueTime), action);

        public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            var item = new Item { Due = dueTime, Sequence = sequence++ };
            item.Run = () => action(this, state);
            items.Add(item);
            return item;
        }

        public void Advance(float deltaSeconds)
        {
            seconds += deltaSeconds;
            var now = Now;
            while (true)
            {
                items.RemoveAll(i => i.Disposed);
                Item next = null;
                foreach (var i in items)
                    if (i.Due <= now && (next == null || i.Due < next.Due || (i.Due == next.Due && i.Sequence < next.Sequence)))
                        next = i;
                if (next == null) return;
                items.Remove(next);
                next.Result = next.Run();
                if (next.Disposed) next.Result?.Dispose();
            }
        }

        public void Clear() => items.Clear();
    }

    /// <summary>Hooks the engine's frame loop once and hands each frame and fixed step to the schedulers and the per-frame observables.</summary>
    internal static class FrameLoop
    {
        internal static readonly FrameScheduler Scaled = new FrameScheduler();
        internal static readonly FrameScheduler Unscaled = new FrameScheduler();
        static readonly List<Action> update = new List<Action>();
        static readonly List<Action> fixedUpdate = new List<Action>();

        static FrameLoop()
        {
            Engine.FrameTick += () =>
            {
                Scaled.Advance(Time.deltaTime);
                Unscaled.Advance(Time.unscaledDeltaTime);
                Run(update);
            };
            Engine.FixedTick += () => Run(fixedUpdate);
            Engine.OnReset += () => { Scaled.Clear(); Unscaled.Clear(); update.Clear(); fixedUpdate.Clear(); };
        }

        static void Run(List<Action> list)
        {
            foreach (var callback in list.ToArray())
                if (list.Contains(callback)) callback();
        }

        /// <summary>Emits 0, 1, 2, ... on each tick after subscription.</summary>
        internal static IObservable<long> Every(bool fixedStep) => Rx.Create<long>(observer =>
        {
            var list = fixedStep ? fixedUpdate : update;
            long count = 0;
            Action callback = () => observer.OnNext(count++);
            list.Add(callback);
            return () => list.Remove(callback);
        });
    }

    public static class Observable
    {
        /// <summary>Fires once when the accumulated scaled time since subscription reaches dueTime.</summary>
        public static IObservable<long> Timer(TimeSpan dueTime) => Rx.Timer(dueTime, FrameLoop.Scaled);
        public static IObservable<long> Timer(TimeSpan dueTime, IScheduler scheduler) => Rx.Timer(dueTime, scheduler);
        public static IObservable<long> EveryUpdate() => FrameLoop.Every(false);
        public static IObservable<long> EveryFixedUpdate() => FrameLoop.Every(true);

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.Where(source, predicate);
        public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext) => Rx.Do(source, onNext);
        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime) => Rx.Delay(source, dueTime, FrameLoop.Scaled);
        public static IObservable<T> First<T>(this IObservable<T> source) => Rx.Take(source, 1);

        // The unused optional parameter makes System.ObservableExtensions' identical overloads win in files that
        // import both System and UniRx, so the call is not ambiguous there.
        public static IDisposable Subscribe<T>(this IObservable<T> source, Unit _ = default) =>
            System.ObservableExtensions.Subscribe(source);
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Unit _ = default) =>
            System.ObservableExtensions.Subscribe(source, onNext);

        /// <summary>Completes when the component's GameObject is disabled (or at once if it is already destroyed).</summary>
        public static IObservable<T> TakeUntilDisable<T>(this IObservable<T> source, Component target) =>
            target == null ? Rx.Empty<T>() : TakeUntilDisable(source, target.gameObject);
        public static IObservable<T> TakeUntilDisable<T>(this IObservable<T> source, GameObject target) =>
            target == null ? Rx.Empty<T>() : Rx.TakeUntil(source, target.OnDisableAsObservable());

        /// <summary>Completes when the component's GameObject is destroyed.</summary>
        public static IObservable<T> TakeUntilDestroy<T>(this IObservable<T> source, Component target) =>
            target == null ? Rx.Empty<T>() : Rx.TakeUntil(source, target.OnDestroyAsObservable());
    }
}
