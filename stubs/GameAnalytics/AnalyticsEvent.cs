// Stand-in for Unity Analytics (UnityEngine.Analytics): logs each event it is asked to send.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        private static void Send(string name, IDictionary<string, object> data = null)
        {
            string fields = data == null ? "" : " {" + string.Join(", ", data.Select(kv => kv.Key + ": " + kv.Value)) + "}";
            Debug.Log("Analytics: " + name + fields);
        }

        /// <summary>
        /// Unity's AnalyticsEvent methods return an AnalyticsResult, but in this stub they return
        /// nothing and the event is only logged, not sent.
        /// </summary>
        public static void Custom(string customEventName, IDictionary<string, object> eventData = null) => Send(customEventName, eventData);
        public static void ScreenVisit(string screenName, IDictionary<string, object> eventData = null) => Send("screen_visit " + screenName, eventData);
        public static void GameStart(IDictionary<string, object> eventData = null) => Send("game_start", eventData);
        public static void GameOver(string levelName = null, IDictionary<string, object> eventData = null) => Send("game_over " + levelName, eventData);
        public static void TutorialStart(string tutorialId = null, IDictionary<string, object> eventData = null) => Send("tutorial_start " + tutorialId, eventData);
        public static void TutorialStep(int stepIndex, string tutorialId = null, IDictionary<string, object> eventData = null) => Send("tutorial_step " + tutorialId + " " + stepIndex, eventData);
        public static void TutorialComplete(string tutorialId = null, IDictionary<string, object> eventData = null) => Send("tutorial_complete " + tutorialId, eventData);
    }
}
