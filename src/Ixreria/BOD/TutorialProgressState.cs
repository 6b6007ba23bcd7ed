/*
 * Saved list of completed tutorial IDs, written through Persistence under the state's ID.
 * TutorialProgress fires the change event after adding an ID.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
	/// <summary>
	/// The IDs of the tutorials the player has completed.
	/// </summary>
	[Serializable]
	public class TutorialProgressState : DataState<TutorialProgressState>
	{
		public List<string> completedTutorials = new List<string>();

		private Subject<Unit> onStateChanged;

		public TutorialProgressState()
		{
			completedTutorials = new List<string>();
		}

		/// <summary>
		/// Called by Persistence.Load when nothing is stored; only the ID is set, so the list
		/// starts empty.
		/// </summary>
		public override void Initialize(string id)
		{
			dataID = id;
		}

		public override void Save()
		{
			Persistence.Save<TutorialProgressState>(this, ID);
		}

		public static TutorialProgressState Construct()
		{
			return Persistence.Load<TutorialProgressState>("");
		}

		#region Events
		public void StateChanged()
		{
			// Does nothing until someone has subscribed through OnStateChanged.
			if (onStateChanged != null) onStateChanged.OnNext(Unit.Default);
		}
		/// <summary>
		/// The subject is created on first request, so every subscriber shares one stream.
		/// </summary>
		public IObservable<Unit> OnStateChanged() => onStateChanged ?? (onStateChanged = new Subject<Unit>());
		#endregion
	}
}
