/*
 * Aggregates a player's saved progress: builds the gameplay, unlockables and tutorial wrappers
 * from their states and keeps the player state itself. Login dates are stored as DateTime ticks in
 * the state and turned back into DateTime on read. The add and update methods change the state and
 * then call StateChanged so subscribers see the change. A player counts as first-time until the
 * Gameplay feature is unlocked.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UniRx;

namespace Ixreria.BOD
{
	[Serializable]
	public class PlayerProgress
	{
		public PlayerProgressState state;
		public GameplayProgress gameplay;
		public GameUnlockables unlockables;
		public TutorialProgress tutorial;

		public List<string> wallsBroken { get => state.wallsBroken; }
		public List<string> bossDefeated { get => state.bossDefeated; }
		public IntReactiveProperty playCount { get => state.playCount; set => state.playCount = value; }
		public IntReactiveProperty sessionCount { get => state.sessionCount; set => state.sessionCount = value; }
		public DateTime firstTimeLoginDate { get => new DateTime(state.firstTimeLoginDate.Value); set => state.firstTimeLoginDate.Value = value.Ticks; }
		public DateTime lastLoginDate { get => new DateTime(state.lastLoginDate.Value); set => state.lastLoginDate.Value = value.Ticks; }

		public bool IsFirstTimeUser => !unlockables.HasFeature(GameFeature.Gameplay);

		public PlayerProgress(GameplayProgressState gameplayProgressState, GameUnlockablesState unlockablesState, TutorialProgressState tutorialState, PlayerProgressState state)
		{
			gameplay = new GameplayProgress(gameplayProgressState);
			unlockables = new GameUnlockables(unlockablesState);
			// Tutorial progress receives the unlockables built just above, so unlockables must be
			// created first.
			tutorial = new TutorialProgress(unlockables, tutorialState);

			this.state = state;
		}

		public void StateChanged()
		{
			state.StateChanged();
		}

		#region Public methods
		public void AddWallsBroken(string id)
		{
			state.wallsBroken.Add(id);
			StateChanged();
		}
		public void AddBossDefeated(string id)
		{
			state.bossDefeated.Add(id);
			StateChanged();
		}
		public void UpdateLastLogin()
		{
			lastLoginDate = DateTime.UtcNow;
			StateChanged();
		}
		#endregion
	}
}
