/*
 * Cycles a launcher through timed power segments and turns the segment current at input into a
 * launch velocity. Charging calls CountdownTimer each fixed step; when a segment's duration runs
 * out, the index advances and wraps. Launch reads the segment multiplier, or the booster's
 * multiplier when one is available.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;
using UniRx;

namespace Ixreria.BOD
{
    [Serializable]
    public class LauncherConfig
    {
        public LauncherType type;
        public float duration;
        public float multiplier;
    }

    public class LauncherVehicleControl : VehicleControl
    {
        [Title("Components")]
        public GroundChecker groundChecker;

        [Title("Config")]
        public LauncherConfig[] config;

        /// <summary>
        /// Index into config; it wraps to 0 after the last entry, and index 3 marks a critical
        /// launch.
        /// </summary>
        [ReadOnly] public IntReactiveProperty index = new IntReactiveProperty(0);
        private float countdown;
        public float launchSpeedY;
        
        [Title("Booster")]
        public PerfectLaunchConfig boosterConfig;

        [Title("Bookkeeping")]
        public bool isPerfectLaunch;

        private const int critical = 3;
        public bool boosterAvailable => player.booster.IsBoosterAvailable(BoosterType.PerfectLaunch);
        public LauncherConfig CurrentConfig => config[index.Value];

        public bool IsCriticalLaunch => index.Value == critical;
        

        public override void Initialize()
        {
            InitVariable();
        }

        private void InitVariable()
        {
            index.Value = 0;
            countdown = CurrentConfig.duration;
        }

        public void CountdownTimer()
        {
            countdown -= Time.fixedDeltaTime;
            // With a duration of 0.5 and a fixed step of 0.02, the segment changes on the 25th
            // call.
            if (countdown <= 0)
                ChangeToNextSegment();
        }

        private void ChangeToNextSegment()
        {
            
            if (index.Value == config.Length - 1)
                index.Value = 0;
            else
                index.Value++;

            countdown = CurrentConfig.duration;
        }

        public void Launch()
        {
            var multiplier = boosterAvailable ? boosterConfig.multiplier : CurrentConfig.multiplier;
            // Example: throwPower 10 and multiplier 1.5 give a horizontal speed of 15; vertical
            // speed is always launchSpeedY.
            Velocity = new Vector2(player.underpants.throwPower * multiplier, launchSpeedY);
            Complete();
        }
    }
}
