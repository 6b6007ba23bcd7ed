using System.Collections;
using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// Scales game time and rescales the physics step to match.
    /// </summary>
    public class TimeController : MonoBehaviour
    {
        public float TimeScale 
        {
            get { return Time.timeScale;  }
            set { Time.timeScale = value; }
        }

        private float previousTimeScale;
        private Coroutine backToNormal;


        public void SetTimeScaleForPeriodOfTime(float amount, float duration)
        {
            TimeScale = amount;
            // Keeping fixedDeltaTime proportional keeps physics steps per rendered frame constant;
            // at 0.5 scale the step becomes 0.01.
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            // A later call replaces the running timer, so its period is not cut short.
            if (backToNormal != null) StopCoroutine(backToNormal);
            backToNormal = StartCoroutine(SetTimeScaleBackToNormal(duration));
        }

        IEnumerator SetTimeScaleBackToNormal(float duration)
        {
            // WaitForSeconds counts scaled time, so at 0.5 scale a duration of 1 lasts two real
            // seconds, and a scale of 0 never ends.
            yield return new WaitForSeconds(duration);
            // Always restores to 1, not to the scale before the call; overlapping calls end at the
            // last call's timer.
            TimeScale = 1;
            Time.fixedDeltaTime = 0.02f;
        }

        public void OnPause() 
        {
            // Pausing twice saves 0 the second time, so a later resume stays paused.
            previousTimeScale = Time.timeScale;
            Time.timeScale = 0.0f;
        }

        public void OnResume() 
        {
            Time.timeScale = previousTimeScale;
        }
    }
}
