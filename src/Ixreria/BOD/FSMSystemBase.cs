using UnityEngine;
using Sirenix.OdinInspector;

namespace Ixreria.BOD
{
	/// <summary>
	/// The base FSM System implementation. This class has to be derived for the FSM implementation to be done 
	/// </summary>
	public abstract class FSMSystemBase : MonoBehaviour
	{
		[ShowInInspector, ReadOnly]
		private FSMState state;

		public abstract void Initialize();

		/// <summary>
		/// The old state always exits before the new one enters; goToState must not be null.
		/// </summary>
		public virtual void ChangeState(FSMState goToState, object param = null)
		{
			if (state != null)
				state.Exit();
			state = goToState;
			state.Enter(param);
		}

		/// <summary>
		/// Leaves the machine with no state once the current one has exited.
		/// </summary>
		public virtual void ClearState()
		{
			if (state != null)
				state.Exit();
			state = null;
		}
	}
}
