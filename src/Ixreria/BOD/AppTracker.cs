/*
 * Counts app sessions from focus changes. Going to the background stamps the player's last-login
 * time, and regaining focus starts a new session when at least the configured gap has passed since
 * that stamp. Initialize runs the same check once at startup and only then lets focus events
 * through.
 */
using UnityEngine;
using System;

namespace Ixreria.BOD
{
    public class AppTracker : MonoBehaviour
    {
        private bool isInit;

        private PlayerProgress player => Blackboard.Player;

        public void Initialize()
        {
            CalculateSession();
            isInit = true;
        }

        private void OnApplicationFocus(bool focus)
        {
            if (isInit)
            {

                if (focus)
                    OnApp();
                else
                    OnBackground();
            }
        }

        private void OnApp()
        {
            CalculateSession();
        }

        private void OnBackground()
        {
            player.UpdateLastLogin();
        }

        private void CalculateSession()
        {
            // With the 30-minute threshold, returning 45 minutes after backgrounding counts as a
            // new session, while returning after 20 minutes does not.
            if ((DateTime.UtcNow - player.lastLoginDate).TotalMinutes >= GlobalConstants.Systems.SessionRuntimeMinutes)
            {
                player.sessionCount.Value++;
                AppEvents.BroadcastNewSession();
            }
        }
    }
}
