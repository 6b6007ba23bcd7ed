using System;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
	/// <summary>
	/// Starts each unlocked tutorial that is not completed yet from its prefab in Resources/Tutorial,
	/// and records the completed ones in the state.
	/// </summary>
	[Serializable]
	public class TutorialProgress
	{
		public TutorialProgressState state;
		private GameUnlockables unlockables;

		public TutorialProgress(GameUnlockables unlockables, TutorialProgressState state)
		{
			this.unlockables = unlockables;
			this.state = state;

			// Tutorials unlocked by the saved unlocks start now, the ones unlocked later on their
			// unlock.
			foreach (var tutorialID in unlockables.unlockedTutorials.ToList())
				StartTutorial(tutorialID);
			unlockables.OnTutorialUnlocked().Subscribe(StartTutorial);
		}

		private bool IsCompleted(string tutorialID) => state.completedTutorials.Contains(tutorialID);

		private void StartTutorial(string tutorialID)
		{
			if (IsCompleted(tutorialID)) return;

			var tutorial = UnityEngine.Object.Instantiate(Resources.Load<TutorialFSM>($"Tutorial/{tutorialID}"));
			// A tutorial waits for its menus across scene loads.
			UnityEngine.Object.DontDestroyOnLoad(tutorial.gameObject);
			tutorial.Initialize();
		}

		public void Complete(string tutorialID)
		{
			if (!IsCompleted(tutorialID))
			{
				state.completedTutorials.Add(tutorialID);
				state.StateChanged();
			}
		}
	}
}
