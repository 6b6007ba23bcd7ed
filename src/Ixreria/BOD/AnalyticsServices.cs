/*
 * Declares the analytics events the app reports, from screen visits, games and tutorials to
 * first-session counts, as abstract hooks that each concrete subclass must implement; Initialize
 * is the one optional hook and does nothing unless overridden.
 */
using System.Collections.Generic;
using GameAnalyticsSDK;

namespace Ixreria.BOD
{
    /// <summary>
    /// App analytics service.
    /// </summary>
    public abstract class AnalyticsServices
    {
        public abstract void OnScreenVisit(string _name);

        public abstract void OnGameStart(string castle);

        public abstract void OnGameOver(string castle, int playCount);

        public abstract void OnTutorialStart(string tutorialID);

        public abstract void OnTutorialComplete(string tutorialID);

        public abstract void OnBreakWall(string eventName, Dictionary<string, object> parameter);

        public abstract void PlayOnFirstSession(int playCount);

        public abstract void OnNewSessionsOnFirstDay(int sessionCount);

        public virtual void Initialize()
        {
        }
    }
}
