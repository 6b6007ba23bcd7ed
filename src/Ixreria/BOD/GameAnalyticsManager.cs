/*
 * Starts the GameAnalytics SDK when Unity calls Start; Initialize is public, so it can also be
 * called by hand.
 */
using GameAnalyticsSDK;

namespace Ixreria.BOD
{
    public class GameAnalyticsManager : MonoBehaviourSingleton<GameAnalyticsManager>
    {
        private void Start()
        {
            Initialize();
        }

        public void Initialize()
        {
            GameAnalytics.Initialize();
        }
    }
}
