/*
 * Singleton component that connects the BRIDATEC agent when the component starts and holds a
 * caller's continuation until consent is settled. ShowConsent stores the caller's action, then
 * either asks the agent to show its consent window with a privacy-policy address or, when consent
 * is already given, runs the action at once. An approved answer runs the stored action, and a
 * denied answer quits the application.
 */
using Evmevan.BRIDATEC;
using UnityEngine;

namespace Ixreria.BOD
{
    public class CrossPromoteManager : MonoBehaviourSingleton<CrossPromoteManager>
    {
        public bool isLogging = true;

        /// <summary>
        /// Only one pending action is kept; a second ShowConsent call made before the first answer
        /// arrives replaces it.
        /// </summary>
        private System.Action callback = null;

        private void Start()
        {
            Initialize();
        }

        #region Methods
        private void Initialize()
        {
            BRIDATECAgent.Instance.initClient();
            BRIDATECAgent.Instance.connect(OnConnectBRIDATEC);
        }

        /// <summary>
        /// Callback after connected to BRIDATEC agent or not
        /// </summary>
        private void OnConnectBRIDATEC(bool connected)
        {
            if (isLogging)
                Debug.Log(string.Format("On Connect BRIDATEC Success: {0}", connected));
        }

        /// <summary>
        /// Calling the consent window if needed
        /// </summary>
        public void ShowConsent(System.Action callback)
        {
            this.callback = callback;
            if (!BRIDATECAgent.Instance.isConsentGiven())
            {
                BRIDATECAgent.Instance.showConsent("http://www.studio.example/privacy-policy/", ConsentApproved);
            }
            else
            {
                if (callback != null)
                    callback();
            }
        }

        /// <summary>
        /// Callback on consent window answered approve or deny
        /// </summary>
        private void ConsentApproved(bool approved)
        {
            if (approved)
            {
                if (callback != null)
                    callback();
            }
            else
            {
                Application.Quit();
            }
        }
        #endregion
    }
}
