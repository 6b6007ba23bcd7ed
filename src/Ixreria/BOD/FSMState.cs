using System;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
	/// <summary>
	/// Base for one state; subscriptions made while the state is active go into the disposable and
	/// are released on Exit.
	/// </summary>
	[Serializable]
	public abstract class FSMState
	{
		protected FSMSystemBase fsm;
		protected CompositeDisposable disposable;

		public FSMState(FSMSystemBase fsm)
		{
			this.fsm = fsm;
			disposable = new CompositeDisposable();
		}

		~FSMState()
		{
			// The finalizer releases subscriptions if Exit was never called.
			if (disposable.IsDisposed == false)
				disposable.Dispose();
		}

		/// <summary>
		/// The enter method for each state. This will only be called once when state is entered
		/// </summary>
		/// <param name="param">this is the parameter that may be passed to this state if there is any</param>
		public abstract void Enter(object param = null);

		/// <summary>
		/// The exit method that will be called once every time the state is exited.
		/// </summary>
		public virtual void Exit()
		{
			// Once disposed, a CompositeDisposable drops anything added later, so a state entered
			// a second time needs a new one.
			if (disposable.IsDisposed == false)
				disposable.Dispose();
		}
	}
}
