/*
 * Wires the demo screen's buttons, toggles and dropdowns to calls on the BRIDATEC agent singleton,
 * and logs each call to a scrolling text box, with its result where the call returns one. Start
 * creates the agent, copies the saved animation types into the two animation dropdowns and shows
 * both auto-cache flags. After that, each click handler reads the dropdowns, the interstitial list
 * caption or the user id field at the moment of the click. The show, connect and consent calls
 * pass private callbacks, which add their outcome to the same text box when the agent invokes
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using Evmevan.BRIDATEC;

/// <summary>
/// Demo screen exercising the BRIDATEC agent: setup, caching, showing ads, deep links and consent, with
/// every result logged to the message box.
/// </summary>
public class BRIDATECDemoScript : MonoBehaviour
{
    /// <summary>
    /// Log target: AppendMsgBox only adds text to it, and OnClearMessageBoxClicked empties it.
    /// </summary>
    public Text 				msgBox = null;
    /// <summary>
    /// Scrolled to the bottom after each append so the newest line stays in view.
    /// </summary>
    public ScrollRect 			msgBoxScroll = null;

    public InputField 			m_userIdField = null;
    public Dropdown 			m_moreGamesDropDown = null;
    public Dropdown 			m_interstitialDropDown = null;
    /// <summary>
    /// The caption text of this dropdown, not its index, is the placement name passed to the
    /// interstitial ready, cache and show calls.
    /// </summary>
    public Dropdown 			m_interstitialList = null;

    /// <summary>
    /// Labels that UpdateInterstitialCache and UpdateMoreGameCache refresh after each auto-cache
    /// toggle.
    /// </summary>
    public Text 				m_autoInterstitialText = null;
    public Text 				m_autoMoreGameText = null;

    public GameObject 			m_generalPanel = null;
    public GameObject			m_moreGamePanel = null;
    public GameObject			m_interstitialPanel = null;

    void Start ()
    {
		// The agent must exist before any button uses BRIDATECAgent.Instance.
		BRIDATECAgent.createInstanceIfNeeded();
        
        // Dropdown indices map one-to-one to AnimationType values: the enum is cast to the index
        // here and cast back in the show handlers, so the option order must follow the enum.
        m_moreGamesDropDown.value = (int)BRIDATECSetting.MoreGameAnimationType;
        m_interstitialDropDown.value = (int)BRIDATECSetting.InterstitialAnimationType;

        UpdateMoreGameCache();
        UpdateInterstitialCache();        
    }

    public void OnInitClicked()
	{
        AppendMsgBox("OnInitClicked");
		BRIDATECAgent.Instance.initClient();
	}
    
    public void OnConnectClicked()
    {
        AppendMsgBox("OnConnectClicked");
		BRIDATECAgent.Instance.connect(OnInitCallback);
	}

	public void OnIsMoreGameCachedClicked()
	{      
        AppendMsgBox("OnIsMoreGameCachedClicked: " + BRIDATECAgent.Instance.isMoreGameReady());
    }

    public void OnCacheMoreGameClicked()
	{
        AppendMsgBox("OnCacheMoreGameClicked");
		BRIDATECAgent.Instance.cacheMoreGame();
    }

    public void OnShowMoreGameClicked()
	{
        // The animation type is sent to the agent on every show, so a dropdown change takes effect
        // on the next show with no separate apply step.
        BRIDATECAgent.Instance.setMoreGameAnimationType((BRIDATECDefine.AnimationType)m_moreGamesDropDown.value);
        // The logged value is what showMoreGame returns at call time; OnMoreGameCallback logs
        // separately, later, when the agent invokes it.
        AppendMsgBox("OnShowMoreGameClicked: " + BRIDATECAgent.Instance.showMoreGame(OnMoreGameCallback));           
    }

    public void OnIsInterstitialCachedClicked()
	{
        AppendMsgBox("OnIsInterstitialCachedClicked=>" + m_interstitialList.captionText.text + ": " +  BRIDATECAgent.Instance.isInterstitialReady(m_interstitialList.captionText.text));
    }

	public void OnCacheInterstitialClicked()
	{
        AppendMsgBox("OnCacheInterstitialClicked=>" + m_interstitialList.captionText.text);
		BRIDATECAgent.Instance.cacheInterstitial(m_interstitialList.captionText.text);
    }

	public void OnCacheAllInterstitialsClicked()
	{
		BRIDATECAgent.Instance.cacheAllInterstitials();
    }

    public void OnShowInterstitialClicked()
	{                        
        BRIDATECAgent.Instance.setInterstitialAnimationType((BRIDATECDefine.AnimationType)m_interstitialDropDown.value);
        AppendMsgBox("OnShowInterstitialClicked=> " + m_interstitialList.captionText.text + " : " + BRIDATECAgent.Instance.showInterstitial(m_interstitialList.captionText.text, OnInterstitialCallback));         
    }

	public void OnSetUserIdFieldClicked ()
	{
        AppendMsgBox("SetUserId: " + m_userIdField.text);
		BRIDATECAgent.Instance.setCustomUserId(m_userIdField.text);
	}

    public void OnGetDeepLinkDataClicked ()
	{
		AppendMsgBox("OnGetDeepLinkDataClicked=> " + BRIDATECAgent.Instance.getDeepLinkData());
	}

    public void OnDeleteDeepLinkDataClicked ()
	{
        AppendMsgBox("OnDeleteDeepLinkDataClicked");
        BRIDATECAgent.Instance.removeDeepLinkData();
	}

    public void OnSendDeepLinkDataClicked ()
	{
        AppendMsgBox("OnSendDeepLinkDataClicked: testapp://host/page1");
        Application.OpenURL("testapp://host/page1");
    }
    
    public void OnGeneralToggleOnOff(bool _isOnOff)
	{
        Debug.Log("OnGeneralOnOff: " + _isOnOff);
        m_generalPanel.SetActive(_isOnOff);
    }

    public void OnMoreGameToggleOnOff(bool _isOnOff)
	{
		m_moreGamePanel.SetActive(_isOnOff);
	}

	public void OnInterstitialToggleOnOff(bool _isOnOff)
	{
		m_interstitialPanel.SetActive(_isOnOff);
	}

    public void OnQuitClicked()
    {
        Application.Quit();
    }

    public void OnClearMessageBoxClicked()
    {
        msgBox.text = " ";
        msgBox.text = string.Empty;
    }

    public void OnAutoInterstitialClicked()
    {
        // Writes the negation of the current setting through the agent, then reads the setting
        // again for the label, so the label shows what the setting holds after the call.
        BRIDATECAgent.Instance.setAutoCacheInterstitial(!BRIDATECSetting.isAutoCachedInterstitial);
        UpdateInterstitialCache();
    }

    public void OnAutoMoreGameClicked()
    {
        BRIDATECAgent.Instance.setAutoCacheMoreGame(!BRIDATECSetting.isAutoCachedMoreGame);
        UpdateMoreGameCache();
    }

    public void OnCheckConsentClicked()
    {
        AppendMsgBox("OnCheckConsentClicked=> " + BRIDATECAgent.Instance.isConsentGiven());
    }
    public void OnSetConsentFalseClicked()
    {
        AppendMsgBox("OnSetConsentFalseClicked!");
        BRIDATECAgent.Instance.setConsent(false);
    }

    public void OnShowConsentClicked()
    {
        AppendMsgBox("OnShowConsentClicked!");
        BRIDATECAgent.Instance.showConsent("http://publisher.example/index.php/contact-us/privacy-policy", OnConsentCallback);
    }

    void AppendMsgBox(string msg)
    {
        // Each message ends with CR LF and follows all earlier text until the box is cleared.
        msgBox.text = msgBox.text + msg + "\r\n";
        // A normalized vertical position of 0 is the bottom of the scroll view.
        msgBoxScroll.verticalNormalizedPosition = 0;
    }

    void OnInitCallback(bool _success)
    {
         AppendMsgBox("Init Result: " + _success);
    }

    void OnMoreGameCallback()
	{
		AppendMsgBox("More Game Closed");
	}

	void OnInterstitialCallback()
	{
        AppendMsgBox("Interstitial Closed");
	}

    void OnConsentCallback(bool _consentGiven)
    {
        AppendMsgBox("OnConsentCallback: " + _consentGiven);
    }

    void UpdateMoreGameCache()
    {
        m_autoMoreGameText.text = "Auto Cache More Game Now: \n" + BRIDATECSetting.isAutoCachedMoreGame;
    }

    void UpdateInterstitialCache()
    {
        m_autoInterstitialText.text = "Auto Cache Interstitial Now: \n" + BRIDATECSetting.isAutoCachedInterstitial;
    }
}
