// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): logs what it is asked.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public class GameAnalytics : MonoBehaviour
    {
        public static void Initialize() => Debug.Log("GameAnalytics: Initialize");
    }
}
