namespace Ixreria.BOD
{
	public class HardwareConfiguration : MonoBehaviourSingleton<HardwareConfiguration>
	{
		/// <summary>
		/// Initializes the application display setting
		/// </summary>
		public void Initialize()
		{
			// Keeps the screen from dimming or locking while the game runs.
			UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
		}
	}
}
