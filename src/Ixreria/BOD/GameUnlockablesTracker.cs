/*
 * Component that turns app and game events into unlocks. Initialize hooks static event handlers,
 * and disabling the component removes them. Title loading, result screen and wall-entry events
 * unlock every active config of the matching trigger type, while tutorial completion unlocks only
 * the CompleteTutorial configs whose trigger ID equals the finished tutorial. The unlockables
 * object is read from Blackboard on each access.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Ixreria.BOD
{
	public class GameUnlockablesTracker : MonoBehaviour
	{
		public GameUnlockables unlockables => Blackboard.Unlockables;

		private Dictionary<GameUnlockableTriggerType, List<GameUnlockableConfig>> activeItems => unlockables.activeItems;

		public void Initialize()
		{
			Subscribe();
		}

		/// <summary>
		/// Handlers are added only in Initialize, so after the component is re-enabled it needs
		/// another Initialize call to listen again.
		/// </summary>
		private void OnDisable()
		{
			Unsubscribe();
		}

		private void Subscribe()
		{
			AppEvents.onTitleLoadingCompleteE += OnTitleLoadingComplete;
			GameEvents.onResultE += OnGameResult;
			GameEvents.onPlayerEnterWallE += OnPlayerEnterWall;
			AppEvents.onTutorialCompletedE += OnTutorialCompleted;
		}

		private void Unsubscribe()
		{
			AppEvents.onTitleLoadingCompleteE -= OnTitleLoadingComplete;
			GameEvents.onResultE -= OnGameResult;
			GameEvents.onPlayerEnterWallE -= OnPlayerEnterWall;
			AppEvents.onTutorialCompletedE -= OnTutorialCompleted;
		}

		#region Event callbacks
		private void OnTitleLoadingComplete()
		{
			UnlockAll(GameUnlockableTriggerType.CompleteTitleLoading);
		}

		private void OnGameResult()
		{
			UnlockAll(GameUnlockableTriggerType.GameplayResultScreen);
		}

		private void OnPlayerEnterWall(bool isSuccess)
		{
			// isSuccess is not used; any wall entry counts as the trigger.
			UnlockAll(GameUnlockableTriggerType.GameplayHitWall);
		}

		private void OnTutorialCompleted(string tutorialID)
		{
			if (activeItems.ContainsKey(GameUnlockableTriggerType.CompleteTutorial))
			{
				var unlocks = activeItems[GameUnlockableTriggerType.CompleteTutorial].Where(x => x.trigger.id == tutorialID).ToList();
				unlockables.Unlock(unlocks);
			}
		}
		#endregion

		private void UnlockAll(GameUnlockableTriggerType trigger)
		{
			if (activeItems.ContainsKey(trigger))
			{
				unlockables.Unlock(activeItems[trigger]);
			}
		}
	}
}
