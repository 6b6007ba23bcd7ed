/*
 * Component that saves each progress state whenever that state reports a change. Initialize keeps
 * the four states and subscribes to their OnStateChanged streams, each feeding that same state's
 * Save. Notices raised before Initialize are lost, since the states create their subjects only
 * when first asked for them. TakeUntilDestroy ends the subscriptions when this component is
 * destroyed.
 */
using System;
using UnityEngine;
using UniRx;

namespace Ixreria.BOD
{
	public class PlayerProgressStateTracker : MonoBehaviour
	{
		private GameplayProgressState gameplayProgress;
		private GameUnlockablesState unlockables;
		private TutorialProgressState tutorial;
		private PlayerProgressState player;

		public void Initialize(GameplayProgressState state, GameUnlockablesState unlockables, TutorialProgressState tutorial, PlayerProgressState player)
		{
			gameplayProgress = state;
			this.unlockables = unlockables;
			this.tutorial = tutorial;
			this.player = player;

			SubscribeObservables();
		}

		private void SubscribeObservables()
		{
			gameplayProgress.OnStateChanged().TakeUntilDestroy(this).Subscribe(_ => gameplayProgress.Save());
			unlockables.OnStateChanged().TakeUntilDestroy(this).Subscribe(_ => unlockables.Save());
			tutorial.OnStateChanged().TakeUntilDestroy(this).Subscribe(_ => tutorial.Save());
			player.OnStateChanged().TakeUntilDestroy(this).Subscribe(_ => player.Save());
		}
	}
}
