/*
 * Saved record of unlocked config IDs. Save writes the instance through Persistence under its ID
 * and Construct loads one through Persistence. StateChanged pushes a notice to subscribers of
 * OnStateChanged, which creates the subject on first request, so notices raised before any
 * subscription are dropped.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
	[Serializable]
	public class GameUnlockablesState : DataState<GameUnlockablesState>
	{
		public List<string> unlockedItems = new List<string>();

		private Subject<Unit> onStateChanged;

		public GameUnlockablesState()
		{
			unlockedItems = new List<string>();
		}

		public override void Initialize(string id)
		{
			dataID = id;
		}

		public override void Save()
		{
			Persistence.Save<GameUnlockablesState>(this, ID);
		}

		public static GameUnlockablesState Construct()
		{
			return Persistence.Load<GameUnlockablesState>("");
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
