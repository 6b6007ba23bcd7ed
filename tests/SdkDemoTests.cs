/*
 * Drives the IronSourceDemo and BRIDATECDemo scenes with clicks and dropdown messages, then reads
 * back the Message or MessageBox text each button writes. The video tests also check that
 * Time.timeScale and AudioListener.pause return to running after playback. One test sets the
 * BOD_ADS environment variable to "unavailable" so the buttons take their failure paths.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static HostRun;

public class SdkDemoTests
{
    [Fact]
    public void IronSourceDemoShowsAVideoAndHandsBackItsReward()
    {
        using var run = new HostRun("IronSourceDemo");
        run.Script("wait 0.2", "click IsVideoAdsAvailable");
        Assert.Equal("is Video  Available: TRUE", Text("IronSourceDemo/Message"));
        // Setting the videos dropdown to index 2 gives the placement named Game_Over in the next
        // message.
        run.Script("send VideosDropDown set_value 2", "click ShowVideoAds");
        Assert.Equal("show Video Game_Over Result: Success", Text("IronSourceDemo/Message"));
        // The game stays paused while the video plays, until the callback runs 0.3 s after it closes.
        Assert.Equal(0f, Time.timeScale);
        // One second is longer than the 0.3 s delay, so the callback has run by the next check.
        run.Script("wait 1");
        Assert.Equal("show Video Done, Play Success: True", Text("IronSourceDemo/Message"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        run.Script("click ShowInterstitials", "wait 0.5");
        Assert.Equal("Interstitial Done", Text("IronSourceDemo/Message"));
        // A video shown without a callback unpauses the game as well.
        SSAgent.Instance.showVideoAds();
        run.Script("wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void IronSourceDemoLoadsABannerOnceItsSizeAndPositionAreSet()
    {
        using var run = new HostRun("IronSourceDemo");
        run.Script("wait 0.2", "click BannerSection/ShowBanner");
        Assert.True(run.Logged("IronSource: init android-app-key [rewardedvideo, interstitial, banner]"));
        // Pressing show before choosing a size and a position only writes this warning.
        Assert.Equal("Banner Size or Banner Position Not Set!", Text("IronSourceDemo/Message"));
        // Size index 1 and position index 2 appear as BANNER and BOTTOM in the logged loadBanner
        // line, and DeleteBanner produces the destroyBanner log.
        run.Script("send BannerSizeDropDown set_value 1", "send BannerPositionDropDown set_value 2", "click BannerSection/ShowBanner", "click DeleteBanner");
        Assert.Equal("show Banner", Text("IronSourceDemo/Message"));
        Assert.True(run.Logged("loadBanner BANNER BOTTOM DefaultBanner"));
        Assert.True(run.Logged("destroyBanner"));
    }

    [Fact]
    public void IronSourceDemoSaysSoWhenNoAdIsAvailable()
    {
        // The variable is set before the HostRun is built and is cleared in finally, so later
        // tests in the same process see ads as available again.
        Environment.SetEnvironmentVariable("BOD_ADS", "unavailable");
        try
        {
            using var run = new HostRun("IronSourceDemo");
            run.Script("wait 0.2", "click IsVideoAdsAvailable");
            Assert.Equal("is Video  Available: FALSE", Text("IronSourceDemo/Message"));
            run.Script("click ShowVideoAds", "wait 1");
            // No dropdown was set here, so the result text has an empty slot where the other test
            // shows the placement name.
            Assert.Equal("show Video  Result: Fail", Text("IronSourceDemo/Message"));
            // A failed video leaves the time scale at 1.
            Assert.Equal(1f, Time.timeScale);
            run.Script("click ShowInterstitials");
            Assert.Equal("show Interstitials  Result: Fail", Text("IronSourceDemo/Message"));
        }
        finally { Environment.SetEnvironmentVariable("BOD_ADS", null); }
    }

    [Fact]
    public void BRIDATECDemoAsksConsentAndHandlesADeepLink()
    {
        using var run = new HostRun("BRIDATECDemo");
        run.Script("wait 0.2", "click CheckConsent", "click ShowConsent", "wait 0.1", "click CheckConsent",
            "click SendDeepLinkData", "click GetDeepLinkData", "click DeleteDeepLinkData", "click GetDeepLinkData");
        // The lines are joined with CRLF and end with an empty entry, so the expected text ends in
        // a line break, and after the delete the Get line has nothing after the arrow.
        Assert.Equal(string.Join("\r\n",
            "OnCheckConsentClicked=> False", "OnShowConsentClicked!", "OnConsentCallback: True", "OnCheckConsentClicked=> True",
            "OnSendDeepLinkDataClicked: testapp://host/page1", "OnGetDeepLinkDataClicked=> testapp://host/page1",
            "OnDeleteDeepLinkDataClicked", "OnGetDeepLinkDataClicked=> ", ""), Text("MessageBox"));
    }
}
