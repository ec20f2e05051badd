using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using Assets.RPG_Slot.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests
{
    static void CheckCode(string code)
    {
        Assert.Equal("", Game.Command("type PromoCodeInput " + code));
        Game.Click("CheckPromoCode_btn");
        Game.Wait(0.2f);
    }

    [Fact]
    public void PromoCode_RedeemsAListedCodeOnce()
    {
        Game.Load("slot");
        Game.Click("Play_btn");
        Game.Click("PromoCode_btn");
        Assert.Equal("Get your bonus!", Game.Text("HeadMessageUI"));
        Game.Click("MessageOK_btn");
        CheckCode("WELCOME");
        Assert.Equal("You got 1000 coins!", Game.Text("BodyMessageUI"));
        // The balance starts at 5000, as the offline test shows, so 1000 coins give 6000.
        Assert.Equal(6000m, Game.Balance());
        Assert.Contains("Analytics: promocode {promocode_Name=WELCOME", Game.Log.ToString());

        CheckCode("WELCOME");
        Assert.Equal("This coupon already used", Game.Text("BodyMessageUI"));
        CheckCode("NOSUCHCODE");
        Assert.Equal("Unregistered coupon", Game.Text("BodyMessageUI"));
        Game.Click("MessageOK_btn");
        // An empty code is reported as unregistered too, and none of the failed checks changes the
        // balance.
        CheckCode("");
        Assert.Equal("Unregistered coupon", Game.Text("BodyMessageUI"));
        Assert.Equal(6000m, Game.Balance());
    }

    [Fact]
    public void PromoCode_WithoutInternetSaysSo()
    {
        int port = Game.Web.Port;
        // With nothing listening on the port, both the list download and the internet check fail,
        // since the check reaches the same port as its proxy.
        Game.Web.Dispose();
        try
        {
            Game.Load("slot");
            Game.Click("Play_btn");
            Game.Click("PromoCode_btn");
            CheckCode("WELCOME");
            Assert.Equal("Sorry internet connection not found", Game.Text("BodyMessageUI"));
            Assert.Equal(5000m, Game.Balance());

            // Online, but the list's download fails: the check answers without an error.
            Game.Web = new WebServerStub.WebServer(new IPEndPoint(IPAddress.Loopback, port), "missing.json");
            CheckCode("WELCOME");
            Assert.Equal("Sorry internet connection not found", Game.Text("BodyMessageUI"));
            Assert.DoesNotContain("Exception", Game.Log.ToString());
        }
        finally
        {
            Game.Web.Dispose();
            // The server restarts on the old port because the address given to http_proxy stays in
            // use.
            Game.StartWeb(port);
        }
    }

    [Fact]
    public void RateUs_LowRatingPostsTheFeedbackAndHighRatingOpensTheStore()
    {
        Game.Load("slot");
        Game.Click("Play_btn");
        Game.Click("RateUs_btn");
        Game.Click("Star2_btn");
        Assert.False(Game.Get<Button>("Star1_btn").interactable);
        Game.Click("rateUs_btn");
        Assert.Equal("Send", Game.Get<TMPro.TMP_Text>("tmpButton_text").text);
        Assert.Equal("", Game.Command("type feedback_input More bonus games please"));
        int posts = Game.Web.Posts.Count;
        Game.Click("rateUs_btn");
        Game.Wait(0.1f);
        // After 0.1 s the new post, found at the count taken before sending, holds the typed text
        // under the form's field name.
        Assert.Equal("More bonus games please", Game.Web.Posts[posts]["entry.40992678"]);
        Assert.Equal("Thank you so much!", Game.Text("BodyMessageUI"));
        Assert.Equal(100000, PlayerPrefs.GetInt("PlaySessionsCount"));

        Game.Wait(0.5f);
        Game.Click("RateUs_btn");
        Game.Click("Star5_btn");
        Game.Click("rateUs_btn");
        // Five stars opens the store page instead, logged as OpenURL, and closes the rate-us
        // window.
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.slots", Game.Log.ToString());
        Assert.False(Game.Find("RateUsUI").activeSelf);
    }

    [Fact]
    public void RewardedAd_ShowsOnceReadyAndPaysWhenWatched()
    {
        Game.Load("slot");
        Game.Click("Play_btn");
        Assert.False(Game.Find("RewardedAd_btn").activeSelf);
        // The ad button appears only once the ad is ready, within 2.5 s of play.
        Game.Wait(2.5f);
        Assert.True(Game.Find("RewardedAd_btn").activeSelf);
        // With the pause override, the game paused for the ad resumes once it closes.
        Game.Get<AdShowtime>("Game Manager").usePauseOverride = true;
        AdShowtime.PauseOverride(true);
        Game.Click("RewardedAd_btn");
        Assert.Equal("You got 500 coins!", Game.Text("BodyMessageUI"));
        // Watching pays 500, so 5000 becomes 5500 and is saved as the money pref; time scale and
        // volume are back to 1.
        Assert.Equal(5500m, Game.Balance());
        Assert.Equal(5500m, decimal.Parse(PlayerPrefs.GetString("money")));
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));

        // A second manager shows its own ad buttons too.
        var box = new GameObject("SecondAdBox");
        box.SetActive(false);
        var manager = new GameObject("SecondAdsManager").AddComponent<AdsManager>();
        manager.adsContainerUI = new List<GameObject> { box };
        manager.adsContainerInteractableUI = new List<Button>();
        Game.Wait(0.1f);
        Assert.True(box.activeSelf);

        // A new scene leaves no handler of the old one on the ad event.
        Game.Load("slot");
        // Reads the private static event field by reflection; null means no handler is left
        // subscribed after the reload.
        Assert.Null(typeof(AdShowtime).GetField("OnRewardedShowtime", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
    }

    [Fact]
    public void NetworkTime_ComesFromTheTimeServer()
    {
        using (var server = new NtpServerStub.NtpServer(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            // The stub listens on a port the system picks, read back from Port, and the time it
            // gives must be within 2 s of the local clock.
            DateTime time = NtpClient.GetNetworkTime(new IPEndPoint(IPAddress.Loopback, server.Port));
            Assert.InRange((time - DateTime.Now).TotalSeconds, -2, 2);
        }
        // A server that never answers ends in an error, not a wait forever.
        using (var silent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            // This socket never replies; run as a task, a hang fails the 10 s wait, and Wait
            // rethrows the client's SocketException inside an AggregateException.
            var query = Task.Run(() => NtpClient.GetNetworkTime((IPEndPoint)silent.Client.LocalEndPoint));
            Assert.IsType<SocketException>(Assert.Throws<AggregateException>(() => query.Wait(TimeSpan.FromSeconds(10))).InnerException);
        }
    }
}
