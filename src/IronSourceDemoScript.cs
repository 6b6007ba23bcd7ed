/*
 * Demo screen that drives SSAgent from UI buttons. Dropdowns pick an interstitial or video
 * placement and a banner size and position, and each handler writes the outcome to the message
 * text. The close and done callbacks passed to SSAgent update the same text later, when the ad
 * finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IronSourceDemoScript : MonoBehaviour {

	public Text 			m_message;
	public AudioSource 		m_music;
	public Dropdown			m_interstitialsDropDown;
	public Dropdown			m_videosDropDown;
	public Dropdown			m_BannerSizeDropDown;
	public Dropdown			m_BannerPositionDropDown;
	public GameObject		mBannerSection;

	void Start ()
	{
        // AddOptions appends to any options the dropdowns already hold. The handlers turn the
        // "[EMPTY]" entry into a null placement, which makes SSAgent call the SDK overloads that
        // take no placement.
        m_interstitialsDropDown.AddOptions (new List<string>() {"[EMPTY]", "Main_Menu", "Home_Screen"});
		m_videosDropDown.AddOptions (new List<string>() {"[EMPTY]", "Placement_2", "Game_Over"});

		// Creating the agent runs its init, so the SDK is initialised before consent is set on the
		// next line.
		SSAgent.createInstanceIfNeeded();
		SSAgent.Instance.setConsent(true);
		mBannerSection.SetActive(SSSettings.isBanner);
		m_music.Play ();
	}

	public void validateIntegration()
	{
		SSAgent.Instance.validateIntegration();
		m_message.text = "Validating Integration, please check your Log";
	}

	public void showInterstitials()
	{
		string		placement = m_interstitialsDropDown.captionText.text;

		if (placement == "[EMPTY]")
		{
			placement = null;
		}

		if (SSAgent.Instance.showInterstitials(placement, onInterstitialClosed))
		{
			m_message.text = string.Format("show Interstitials {0} Result: Success", placement);
		}
		else
		{
			m_message.text = string.Format("show Interstitials {0} Result: Fail", placement);
		}
	}

	public void isVideoAdsAvailable()
	{
		string		placement = m_videosDropDown.captionText.text;
		
		if (placement == "[EMPTY]")
		{
			placement = null;
		}

		m_message.text = string.Format("is Video {0} Available: {1}", placement, 
		                               SSAgent.Instance.isVideoAdsAvailable(placement)? "TRUE" : "FALSE");
	}

	public void showVideoAds()
	{
		string		placement = m_videosDropDown.captionText.text;
		
		if (placement == "[EMPTY]")
		{
			placement = null;
		}

		if (SSAgent.Instance.showVideoAds(placement, onVideoDone))
		{
			m_message.text = string.Format("show Video {0} Result: Success", placement);
		}
		else
		{
			m_message.text = string.Format("show Video {0} Result: Fail", placement);
		}
	}

	public void showBanner()
	{
		// Index 0 of either dropdown means nothing has been picked. Otherwise the size is built
		// from the option's text and the position is the dropdown index cast to the enum, so the
		// position options must follow the enum's order.
		if (m_BannerSizeDropDown.value == 0 || m_BannerPositionDropDown.value == 0)
		{
			m_message.text = "Banner Size or Banner Position Not Set!";
		}
		else 
		{
			Debug.Log("Banner Value: " + m_BannerSizeDropDown.value + ", Banner Size: " + m_BannerSizeDropDown.options[m_BannerSizeDropDown.value].text);
			IronSourceBannerSize 	size = new IronSourceBannerSize(m_BannerSizeDropDown.options[m_BannerSizeDropDown.value].text);
			IronSourceBannerPosition position	= (IronSourceBannerPosition) m_BannerPositionDropDown.value;
			SSAgent.Instance.showBanner (size, position, "DefaultBanner");
			m_message.text = "show Banner";
		}
	}

	public void deleteBanner()
	{
		SSAgent.Instance.deleteBanner ();
	}

	public void OnQuit()
	{
		Application.Quit ();
	}

	void onVideoDone(bool _success)
	{
		m_message.text = string.Format("show Video Done, Play Success: {0}", _success);
	}

	void onMoreGamesDone()
	{
		m_message.text = "More Games Done";
	}

	void onInterstitialClosed()
	{
		m_message.text = "Interstitial Done";
	}
}
