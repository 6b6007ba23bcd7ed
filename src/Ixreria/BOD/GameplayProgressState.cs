/*
 * Saved gameplay values held as reactive properties, with defaults set by InitializeValues in the
 * constructor and again when GameplayProgress moves to another castle. Save writes through
 * Persistence under the state's ID and Construct loads through Persistence. StateChanged notifies
 * OnStateChanged subscribers; the subject exists only after the first OnStateChanged call, so
 * earlier notices are dropped.
 */
using System;
using UnityEngine;
using UniRx;
using Sirenix.OdinInspector;

namespace Ixreria.BOD
{
	[Serializable]
	public class GameplayProgressState : DataState<GameplayProgressState>
	{
		private Subject<Unit> onStateChanged;

		public FloatReactiveProperty maxDistance = new FloatReactiveProperty();
		public FloatReactiveProperty bossHealth = new FloatReactiveProperty();
		public IntReactiveProperty castleIdx = new IntReactiveProperty();
		public IntReactiveProperty milestoneIdx = new IntReactiveProperty();

		public GameplayProgressState()
		{
			InitializeValues();
		}

		public override void Initialize(string id)
		{
			dataID = id;
		}

		public void InitializeValues()
		{
			maxDistance.Value = 0;
			bossHealth.Value = -1;
			castleIdx.Value = 0;
			milestoneIdx.Value = 0;
		}

		public override void Save()
		{
			Persistence.Save<GameplayProgressState>(this, ID);
		}

		public static GameplayProgressState Construct()
		{
			return Persistence.Load<GameplayProgressState>("");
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
