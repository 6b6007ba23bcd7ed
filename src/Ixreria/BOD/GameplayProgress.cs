/*
 * Wraps the saved gameplay state and exposes its reactive values, so reads and writes go straight
 * to the state. ActiveCastle indexes the castle config array, loaded once on first access, with
 * the saved castle index. SetToNextCastle resets all values and then stores the next index.
 */
using System;
using UnityEngine;
using UniRx;
using Sirenix.OdinInspector;

namespace Ixreria.BOD
{
	[Serializable]
	public class GameplayProgress
	{
		[ReadOnly, ShowInInspector]
		private GameplayProgressState state;

		#region Public Properties
		public FloatReactiveProperty maxDistance { get => state.maxDistance; set => state.maxDistance = value; }
		public FloatReactiveProperty bossHealth { get => state.bossHealth; set => state.bossHealth = value; }
		public IntReactiveProperty milestoneIdx { get => state.milestoneIdx; set => state.milestoneIdx = value; }

		private CastleConfig[] _castles;
		public CastleConfig ActiveCastle
		{
			get
			{
				if (_castles == null)
					_castles = Configurations.GetArray<CastleConfig>();
				return _castles[castleIdx];
			}
		}
		#endregion

		#region Private Properties
		private int castleIdx { get => state.castleIdx.Value; set => state.castleIdx.Value = value; }

    	#endregion

		public GameplayProgress() { }
		public GameplayProgress(GameplayProgressState state)
		{
			this.state = state;
		}

		/// <summary>
		/// Resets every value to the values of a fresh state and moves on to the next castle, after
		/// the last back to the first.
		/// </summary>
		public void SetToNextCastle()
		{
			// The next index is computed before the reset because InitializeValues sets castleIdx
			// to 0; with 3 castles, index 2 wraps to 0.
			var next = (castleIdx + 1) % Configurations.GetArray<CastleConfig>().Length;
			state.InitializeValues();
			castleIdx = next;
		}

		public void StateChanged()
		{
			state.StateChanged();
		}
	}
}
