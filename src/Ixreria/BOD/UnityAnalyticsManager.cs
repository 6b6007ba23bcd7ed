/*
 * Forwards gameplay, menu, tutorial and session events to Unity Analytics. OnEnable subscribes
 * handlers to the game, menu and app event sources, and OnDisable removes the same set. Each
 * handler builds a payload from the player progress held on the Blackboard and then applies one
 * gate. Outside a development build the event is sent; in a development build it is never sent,
 * and a notice is logged only when logging is on. Wall and boss events are also recorded on the
 * player, so each one is reported only the first time.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;
using Ixreria.BOD;
using Ixreria.BOD.UI;
using Ixreria.MenuSystem;

namespace Ixreria.BOD
{
    public class UnityAnalyticsManager : MonoBehaviourSingleton<UnityAnalyticsManager>
    {
        /// <summary>
        /// isLogging controls console output, and isDevBuild controls whether anything reaches
        /// analytics. With isDevBuild set nothing is sent, and the development notice appears only
        /// if isLogging is also set.
        /// </summary>
        public bool isLogging;
        public bool isDevBuild;

        /// <summary>
        /// Index of the next milestone in the active castle; reset to 0 at game start and advanced
        /// on every successful wall break.
        /// </summary>
        private int milestone = 0;

        private GameplayProgress gameplay => Blackboard.GameplayProgress;
        private PlayerProgress player => Blackboard.Player;
        /// <summary>
        /// Analytics always reports the first underpants in the Blackboard list.
        /// </summary>
        private Underpants underpant => Blackboard.Instance.underpants[0];

        public void Initialize()
        {
        }

        #region Events

        /// <summary>
        /// Used for custom-named events, while screen, game and tutorial events go through the
        /// built-in helpers.
        /// </summary>
        private void SendEvent(string eventName, IDictionary<string, object> eventData)
        {
            AnalyticsEvent.Custom(eventName, eventData);
        }

        /// <summary>
        /// Casts the attribute to its enum value and uses that as an index into the modifiers, so
        /// the modifier order must match the enum order.
        /// </summary>
        private UnderpantsModifier UnderpantsUpgradeType(UnderpantsAttribute attr)
        {
            return underpant.modifiers[(int)attr];
        }

        #endregion

        #region Simple Logic

        private bool IsFirstSession()
        {
            // True for session counts 0 and 1; AppTracker raises the count when a new session
            // begins.
            return player.sessionCount.Value < 2;
        }

        private bool IsFirstDay()
        {
            // Compares against 24 hours since the first login: 23.5 hours returns true, and
            // exactly 24 returns false.
            if ((System.DateTime.UtcNow - player.firstTimeLoginDate).TotalDays >= 1)
                return false;

            return true;
        }
        #endregion

        #region Listeners
        private void OnEnable()
        {
            GameEvents.onGameStartE += OnGameStart;
            // Both handlers run on every game start, in this subscription order.
            GameEvents.onGameStartE += PlayOnFirstSession;
            GameEvents.onPlayerEnterWallE += OnBreakWall;
            GameEvents.onPlayerDeadE += OnGameOver;
            GameEvents.onDefeatBossE += OnDefeatBoss;

            MenuManager.onShowE += OnMenuShow;

            AppEvents.onTutorialStartE += OnTutorialStart;
            AppEvents.onTutorialStepE += OnTutorialStep;
            AppEvents.onTutorialCompletedE += OnTutorialComplete;

            AppEvents.onNewSessionE += OnNewSessionsOnFirstDay;
        }

        /// <summary>
        /// Removes exactly the handlers added in OnEnable, so a disabled manager no longer reports.
        /// </summary>
        private void OnDisable()
        {
            GameEvents.onGameStartE -= OnGameStart;
            GameEvents.onGameStartE -= PlayOnFirstSession;
            GameEvents.onPlayerEnterWallE -= OnBreakWall;
            GameEvents.onPlayerDeadE -= OnGameOver;
            GameEvents.onDefeatBossE -= OnDefeatBoss;

            MenuManager.onShowE -= OnMenuShow;

            AppEvents.onTutorialStartE -= OnTutorialStart;
            AppEvents.onTutorialStepE -= OnTutorialStep;
            AppEvents.onTutorialCompletedE -= OnTutorialComplete;

            AppEvents.onNewSessionE -= OnNewSessionsOnFirstDay;
        }

        private void OnMenuShow(Menu menu)
        {
            // Only the splash, disclaimer and title screens are reported, under the type's full
            // name including its namespace.
            if (menu.GetType() == typeof(SplashScreenMenu) || menu.GetType() == typeof(DisclaimerMenu) || menu.GetType() == typeof(TitleScreenMenu))
                OnScreenVisit(menu.GetType().ToString()); 
        }
        #endregion


        #region Screen Visit
        public void OnScreenVisit(string _name)
        {
            if (isLogging)
            {
                UnityEngine.Debug.Log("<color=orange>Sending Event: OnScreenVisit " + _name + "</color>");
            }

            if (isDevBuild && isLogging)
            {
                UnityEngine.Debug.Log("<color=green>On development build, event not sent to analytics</color>");
            }
            else if (!isDevBuild)
            {
                AnalyticsEvent.ScreenVisit(_name);
            }
        }
        #endregion

        #region Game Start

        public void OnGameStart()
        {
            var gameData = new Dictionary<string, object>
            {
                {"castle_name", gameplay.ActiveCastle.ID}
            };

            if (isLogging)
            {
                UnityEngine.Debug.Log("<color=orange>Sending Event: OnGameStart " + gameplay.ActiveCastle.ID + "</color>");
            }
            
            if (isDevBuild && isLogging)
            {
                UnityEngine.Debug.Log("<color=green>On development build, event not sent to analytics</color>");
            }
            else if (!isDevBuild)
            {
                // The castle ID is the only payload entry.
                AnalyticsEvent.GameStart(gameData);
            }

            // Resets the milestone index so the first successful wall of this run maps to the
            // castle's first milestone.
            milestone = 0;
            
        }
        #endregion

        #region Game Over
        public void OnGameOver() {

            // The castle ID is passed both as the event's name argument and inside the payload.
            var gameData = new Dictionary<string, object>
            {
                {"castle_name", gameplay.ActiveCastle.ID},
                {"playCount", player.playCount.Value}
            };

            if (isLogging)
            {
                UnityEngine.Debug.Log("<color=orange>Sending Event: OnGameOver " + $"{gameplay.ActiveCastle.ID}, PlayCount { player.playCount.Value}" + "</color>");
            }

            if (isDevBuild && isLogging)
            {
                UnityEngine.Debug.Log("<color=green>On development build, event not sent to analytics</color>");
            }
            else if (!isDevBuild)
            {
                AnalyticsEvent.GameOver(gameplay.ActiveCastle.ID, gameData);
            }
        }
        #endregion

        #region Tutorial Start
        
        public void OnTutorialStart(string tutorialID) {
            if (isLogging)
            {
                UnityEngine.Debug.Log("<color=orange>Sending Event: OnTutorialStart " + tutorialID + "</color>");
            }

            if (isDevBuild && isLogging)
            {
                UnityEngine.Debug.Log("<color=green>On development build, event not sent to analytics</color>");
            }
            else if (!isDevBuild)
            {
                AnalyticsEvent.TutorialStart(tutorialID);
            }
        }
        #endregion

        #region Tutorial Step
        public void OnTutorialStep(string tutorialID, int step) {
            if (isLogging)
            {
                UnityEngine.Debug.Log("<color=orange>Sending Event: OnTutorialStep " + $"{tutorialID}, step {step}" + "</color>");
            }

            if (isDevBuild && isLogging)
            {
                UnityEngine.Debug.Log("<color=green>On development build, event not sent to analytics</color>");
            }
            else if (!isDevBuild)
            {
                // The analytics call takes the step first and the ID second, the reverse of this
                // handler's parameters.
                AnalyticsEvent.TutorialStep(step, tutorialID);
            }
        }
        #endregion

        #region Tutorial Complete
        public void OnTutorialComplete(string tutorialID) {
            if (isLogging)
            {
                UnityEngine.Debug.Log("<color=orange>Sending Event: OnTutorialComplete " + tutorialID + "</color>");
            }

            if (isDevBuild && isLogging)
            {
                UnityEngine.Debug.Log("<color=green>On development build, event not sent to analytics</color>");
            }
            else if (!isDevBuild)
            {
                AnalyticsEvent.TutorialComplete(tutorialID);
            }
        }
        #endregion

        #region Break Wall
        public void OnBreakWall(bool isSuccess)
        {
            // Failed wall attempts neither advance the milestone index nor report anything.
            if(isSuccess)
            {
                // Reads the index before advancing it: after two successful walls in a run, the
                // third maps to milestones[2]. More successful walls than the castle has
                // milestones throws on the index.
                string MilestoneID = gameplay.ActiveCastle.milestones[milestone].ID;
                // A milestone already in wallsBroken still advances the index but sends no event.
                bool isNewWall = !player.wallsBroken.Contains(MilestoneID);
                milestone++;
                
                if (isNewWall)
                {
                    // Recorded before the build check, so in a development build the wall is
                    // marked broken even though nothing is sent, and it will not be reported
                    // later.
                    player.AddWallsBroken(MilestoneID);
                    string _event = "BreakWall_" + MilestoneID;
                    // This line logs whether or not isLogging is set.
                    UnityEngine.Debug.Log("<color=orange>Sending Event: " + _event + "</color>");

                    if (isDevBuild && isLogging)
                    {
                        UnityEngine.Debug.Log("<color=green>On development build, event not sent to analytics</color>");
                    }
                    else if (!isDevBuild)
                    {
                        SendEvent(_event, GetPlayerProgress());
                    }
                }
            }
        }

        public void OnDefeatBoss() {

            // The active castle's ID serves as the boss ID, so each castle's boss is reported
            // once.
            string BossID = gameplay.ActiveCastle.ID;

            if (!player.bossDefeated.Contains(BossID))
            {
                // Recorded before the build check, as for walls, so a defeat in a development
                // build is never sent later.
                player.AddBossDefeated(BossID);
                string _event = "DefeatBoss_" + BossID;
                UnityEngine.Debug.Log("<color=orange>Sending Event: " + _event + "</color>");

                if (isDevBuild && isLogging)
                {
                    UnityEngine.Debug.Log("<color=green>On development build, event not sent to analytics</color>");
                }
                else if (!isDevBuild)
                {
                    SendEvent(_event, GetPlayerProgress());
                }
            }
        }
        #endregion

        #region Player Progress
        /// <summary>
        /// Shared payload for wall and boss events: the play count, the reported underpants' ID and
        /// its four upgrade levels, and three entries read from Booster.inventory.
        /// </summary>
        private Dictionary<string, object> GetPlayerProgress()
        {
            var progresData = new Dictionary<string, object>()
            {
                { "playCount", player.playCount.Value},
                { "wonderpantsId", underpant.ID },
                { "throwPwrLvl", UnderpantsUpgradeType(UnderpantsAttribute.throwPwr).level.Value},
                { "maxSpdLvl", UnderpantsUpgradeType(UnderpantsAttribute.maxSpd).level.Value},
                { "slowResistLvl", UnderpantsUpgradeType(UnderpantsAttribute.slowResist).level.Value},
                { "wallResLvl", UnderpantsUpgradeType(UnderpantsAttribute.wallRes).level.Value},
                { "usePerfectLaunch", Booster.inventory[BoosterType.PerfectLaunch]},
                { "useExtraJump", Booster.inventory[BoosterType.ExtraJump]},
                { "useRevive", Booster.inventory[BoosterType.Revive]}
            };

            // Logging reads the values back from the payload, so the console shows exactly what
            // would be sent.
            if (isLogging)
            {
                string ID = underpant.ID;
                string pwrLVL = progresData["throwPwrLvl"].ToString();
                string spdLVL = progresData["maxSpdLvl"].ToString();
                string sloLVL = progresData["slowResistLvl"].ToString();
                string wallLVL = progresData["wallResLvl"].ToString();
                string perfLaunch = progresData["usePerfectLaunch"].ToString();
                string extraJ = progresData["useExtraJump"].ToString();
                string havRev = progresData["useRevive"].ToString();
                string playCT = progresData["playCount"].ToString();

                UnityEngine.Debug.Log("<color=orange>Parameter: Wonderpant:" + ID
                    + " : ThrowPwr:" + pwrLVL + " : MaxSpd:" + spdLVL +
                    " : PlayCount: " + playCT + "</color>");
                UnityEngine.Debug.Log("<color=orange>Continued: SlowResist:" + sloLVL
                    + " : WallResist:" + wallLVL + " : HavePerfectLaunch:" + perfLaunch + "</color>");
                UnityEngine.Debug.Log("<color=orange>Continued: HaveExtraJump:" + extraJ + " : HaveRevive: " + havRev + "</color>");
            }

            return progresData;
        }
        #endregion

        #region Play on First Session

        /// <summary>
        /// Track how many player plays during the first game session.
        /// </summary>
        public void PlayOnFirstSession() {

            // Fires on each game start while the session count is below 2, sending the current
            // play count every time.
            if (IsFirstSession())
            {

                var progresData = new Dictionary<string, object>()
                {
                    { "playCount", player.playCount.Value}
                };

                string _name = "PlayOnFirstSession";

                if (isLogging)
                {
                    string playCT = progresData["playCount"].ToString();

                    UnityEngine.Debug.Log("<color=orange>Sending Event: PlayOnFirstSession: PlayCount " + playCT + "</color>");
                }

                if (isDevBuild && isLogging)
                {
                    UnityEngine.Debug.Log("<color=green>On development build, event not sent to analytics</color>");
                }
                else if (!isDevBuild)
                {
                    SendEvent(_name, progresData);
                }
            }
        }
        #endregion

        #region Session Count First Day
        /// <summary>
        /// Track how many sessions the player has on the first day
        /// </summary>
        public void OnNewSessionsOnFirstDay()
        {
            // Fires for each new-session broadcast within 24 hours of the first login, sending the
            // current session count.
            if (IsFirstDay())
            {
                var sessionCountData = new Dictionary<string, object>()
                {
                    { "sessionCount", player.sessionCount.Value}
                };

                string _name = "NewSessionsOnFirstDay";

                if (isLogging)
                {
                    UnityEngine.Debug.Log("<color=orange>Sending Event: NewSessionOnFirstDay: SessionCount " + $"{player.sessionCount.Value}" + "</color>");
                }

                if (isDevBuild && isLogging)
                {
                    UnityEngine.Debug.Log("<color=green>On development build, event not sent to analytics</color>");
                }
                else if (!isDevBuild)
                {
                    SendEvent(_name, sessionCountData);
                }
            }
        }
        #endregion
    }
}
