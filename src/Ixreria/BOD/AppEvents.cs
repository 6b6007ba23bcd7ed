/*
 * Static publish points for app-wide events: title loading finished, a tutorial started, advanced
 * a step or completed, and a new session began. Each event is a static C# event with a matching
 * Broadcast method that invokes it only when at least one handler is subscribed, so broadcasting
 * with no listeners does nothing. Because the events are static, subscribers stay referenced until
 * they remove their own handlers.
 */
using UnityEngine;

namespace Ixreria.BOD
{
    public class AppEvents
    {
        public delegate void TitleLoadingCompleteHandler();
        public static event TitleLoadingCompleteHandler onTitleLoadingCompleteE;
        public static void BroadcastTitleLoadingComplete()
        {
            if (onTitleLoadingCompleteE != null)
                onTitleLoadingCompleteE();
        }

        public delegate void TutorialCompletedHandler(string ID);
        public static event TutorialCompletedHandler onTutorialCompletedE;
        public static void BroadcastTutorialComplete(string ID)
        {
            if (onTutorialCompletedE != null)
                onTutorialCompletedE(ID);
        }

        public delegate void TutorialStartHandler(string ID);
        public static event TutorialStartHandler onTutorialStartE;
        public static void BroadcastTutorialStart(string ID)
        {
            if (onTutorialStartE != null)
                onTutorialStartE(ID);
        }

        /// <summary>
        /// The step index is passed to handlers unchanged; no range is checked here.
        /// </summary>
        public delegate void TutorialStepHandler(string ID, int index);
        public static event TutorialStepHandler onTutorialStepE;
        public static void BroadcastTutorialStep(string ID, int index)
        {
            if (onTutorialStepE != null)
                onTutorialStepE(ID, index);
        }

        public delegate void NewSessionHandler();
        public static event NewSessionHandler onNewSessionE;
        public static void BroadcastNewSession()
        {
            if (onNewSessionE != null)
                onNewSessionE();
        }
    }
}
