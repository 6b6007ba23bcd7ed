/*
 * Tracks which unlockable configs have fired and what they granted. On construction with a state,
 * every known config whose ID is not yet saved is grouped by trigger type into activeItems, then
 * each saved ID is reapplied so the granted enemy, feature and tutorial lists are rebuilt.
 * Trackers pass the active configs for a trigger into Unlock, which takes each still-active one
 * out of activeItems, grants it, records its ID in the state and raises the state's change notice.
 * Tutorial grants also push the tutorial ID to OnTutorialUnlocked subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
	[Serializable]
	public class GameUnlockables
	{
		public GameUnlockablesState state;

		/// <summary>
		/// This is the state's own list, so adding to it here changes what gets saved.
		/// </summary>
		public List<string> unlockedItems { get => state.unlockedItems; }

		public List<string> unlockedEnemies = new List<string>();
		public List<GameFeature> unlockedFeatures = new List<GameFeature>();
		public List<string> unlockedTutorials = new List<string>();

		[ReadOnly, ShowInInspector]
		public Dictionary<GameUnlockableTriggerType, List<GameUnlockableConfig>> activeItems = new Dictionary<GameUnlockableTriggerType, List<GameUnlockableConfig>>();

		/// <summary>
		/// Leaves state and allUnlocks null; a state must be assigned before Initialize runs.
		/// </summary>
		public GameUnlockables() { }
		public GameUnlockables(GameUnlockablesState state)
		{
			this.state = state;
			Initialize();
		}

		#region Events
		private Subject<string> onTutorialUnlocked;
		public IObservable<string> OnTutorialUnlocked() => onTutorialUnlocked ?? (onTutorialUnlocked = new Subject<string>());
		/// <summary>
		/// If OnTutorialUnlocked was never requested the subject is null and the ID is dropped.
		/// </summary>
		public void BroadcastTutorialUnlocked(string ID)
		{
			if (onTutorialUnlocked != null) onTutorialUnlocked.OnNext(ID);
		}
		#endregion

		#region Private methods
		private Dictionary<string, GameUnlockableConfig> allUnlocks;

		public void Initialize()
		{
			// Active unlocks come first because that step loads allUnlocks, which GetConfig needs
			// while rebuilding the unlock list.
			InitializeActiveUnlocks();
			InitializeUnlockList();
		}

		private void InitializeUnlockList()
		{
			// A copy of the shared default list, so enemy unlocks stay with this object.
			unlockedEnemies = new List<string>(GlobalConstants.Gameplay.DefaultUnlockedEnemies);
			for (int i = 0; i < unlockedItems.Count; i++)
			{
				var config = GetConfig(unlockedItems[i]);
				if (config != null)
				{
					// Reapplies the grant only; the ID is already saved and the config was left
					// out of activeItems. When run from the constructor no subscriber exists yet,
					// so tutorial grants raise no event.
					Unlock(config);
				}
			}
		}

		private void InitializeActiveUnlocks()
		{
			allUnlocks = Configurations.Get<GameUnlockableConfig>();
			var setConfigToActive = allUnlocks.Values.Where(x => !unlockedItems.Contains(x.ID)).ToList();
			for (int i = 0; i < setConfigToActive.Count; i++)
			{
				var config = setConfigToActive[i];
				var trigger = config.trigger.type;
				if (!activeItems.ContainsKey(trigger))
				{
					activeItems.Add(trigger, new List<GameUnlockableConfig>() { config });
				}
				else
				{
					activeItems[trigger].Add(config);
				}
			}
		}

		public GameUnlockableConfig GetConfig(string ID)
		{
			if (!allUnlocks.ContainsKey(ID))
			{
				return null;
			}

			return allUnlocks[ID];
		}

		public void Unlock(List<GameUnlockableConfig> unlockItems)
		{
			// Walks backwards because the list passed in can be activeItems' own list for the
			// trigger (the tracker passes it directly), and RemoveFromActiveItems deletes from it
			// during the loop.
			for (int i = unlockItems.Count - 1; i >= 0; i--)
			{
				var unlock = unlockItems[i];
				// Configs no longer active for their trigger are skipped, so an entry repeated in
				// the input is granted once.
				if (IsActive(unlock))
				{
					RemoveFromActiveItems(unlock);
					Unlock(unlock);
					unlockedItems.Add(unlock.ID);
				}
			}
			// The change notice is raised even when nothing was unlocked.
			state.StateChanged();
		}

		private bool IsActive(GameUnlockableConfig unlock)
		{
			var trigger = unlock.trigger.type;
			if (!activeItems.ContainsKey(trigger)) return false;
			return activeItems[trigger].Contains(unlock);
		}

		private void RemoveFromActiveItems(GameUnlockableConfig unlock)
		{
			var trigger = unlock.trigger.type;
			activeItems[trigger].Remove(unlock);
		}

		private void Unlock(GameUnlockableConfig unlock)
		{
			var feature = unlock.feature;
			// A feature type other than these three grants nothing.
			switch (feature.type)
			{
				case GameUnlockableFeatureType.GameFeature: UnlockFeature(feature.feature); break;
				case GameUnlockableFeatureType.Enemy: UnlockEnemy(feature.valueString); break;
				case GameUnlockableFeatureType.Tutorial: UnlockTutorial(feature.valueString); break;
			}
		}
		#endregion

		#region Public methods
		public void UnlockFeature(GameFeature feature)
		{
			if (!unlockedFeatures.Contains(feature))
				unlockedFeatures.Add(feature);
		}

		public void UnlockEnemy(string enemyID)
		{
			if (!unlockedEnemies.Contains(enemyID))
				unlockedEnemies.Add(enemyID);
		}

		public void UnlockTutorial(string tutorialID)
		{
			if (!unlockedTutorials.Contains(tutorialID))
			{
				// The event fires only on the first unlock of a given tutorial ID.
				unlockedTutorials.Add(tutorialID);
				BroadcastTutorialUnlocked(tutorialID);
			}
		}


		public bool HasFeature(GameFeature feature) => unlockedFeatures.Contains(feature);
		public bool HasEnemy(string enemyID) => unlockedEnemies.Contains(enemyID);
		public bool HasTutorial(string tutorialID) => unlockedTutorials.Contains(tutorialID);
		#endregion
	}
}
