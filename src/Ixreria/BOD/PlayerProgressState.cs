/*
 * Saved player record: play and session counts, broken wall and defeated boss IDs, and first and
 * last login times as UTC ticks. A new instance starts at one session, zero plays and both login
 * times equal to the moment of construction. Initialize sets the ID and subscribes to both
 * counters so any change to them raises StateChanged; Save writes through Persistence and
 * Construct loads through it.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UniRx;

namespace Ixreria.BOD
{
	[Serializable]
	public class PlayerProgressState : DataState<PlayerProgressState>
	{
		private Subject<Unit> onStateChanged;

		public IntReactiveProperty playCount = new IntReactiveProperty(0);
		public IntReactiveProperty sessionCount = new IntReactiveProperty(1);
		public List<string> wallsBroken = new List<string>();
		public List<string> bossDefeated = new List<string>();

		public LongReactiveProperty firstTimeLoginDate = new LongReactiveProperty();
		public LongReactiveProperty lastLoginDate = new LongReactiveProperty();

		CompositeDisposable disposable = new CompositeDisposable();

		public PlayerProgressState()
		{
			sessionCount.Value = 1;
			playCount.Value = 0;

			firstTimeLoginDate.Value = lastLoginDate.Value = DateTime.UtcNow.Ticks;
		}

		public override void Initialize(string id)
		{
			dataID = id;
			SubscribeObservables();
		}

		private void OnDestroy()
		{
			if (disposable.IsDisposed == false)
				disposable.Dispose();
		}

		private void SubscribeObservables()
		{
			// A UniRx ReactiveProperty emits its current value on subscribe, so each of these
			// subscriptions raises one StateChanged right away.
			playCount
				.Subscribe(_ => StateChanged())
				.AddTo(disposable);

			sessionCount
				.Subscribe(_ => StateChanged())
				.AddTo(disposable);
		}

		public override void Save()
		{
			Persistence.Save<PlayerProgressState>(this, ID);
		}

		public static PlayerProgressState Construct()
		{
			return Persistence.Load<PlayerProgressState>("");
		}

		#region Events
		public void StateChanged()
		{
			if (onStateChanged != null) onStateChanged.OnNext(Unit.Default);
		}
		public IObservable<Unit> OnStateChanged() => onStateChanged ?? (onStateChanged = new Subject<Unit>());
		#endregion
	}
}
