using System;
using System.Net;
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
        Assert.Equal(6000m, Game.Balance());
        Assert.Contains("Analytics: promocode {promocode_Name=WELCOME", Game.Log.ToString());

        CheckCode("WELCOME");
        Assert.Equal("This coupon already used", Game.Text("BodyMessageUI"));
        CheckCode("NOSUCHCODE");
        Assert.Equal("Unregistered coupon", Game.Text("BodyMessageUI"));
        Game.Click("MessageOK_btn");
        CheckCode("");
        Assert.Equal("Unregistered coupon", Game.Text("BodyMessageUI"));
        Assert.Equal(6000m, Game.Balance());
    }

    [Fact]
    public void PromoCode_WithoutInternetSaysSo()
    {
        int port = Game.Web.Port;
        Game.Web.Dispose();
        try
        {
            Game.Load("slot");
            Game.Click("Play_btn");
            Game.Click("PromoCode_btn");
            CheckCode("WELCOME");
            Assert.Equal("Sorry internet connection not found", Game.Text("BodyMessageUI"));
            Assert.Equal(5000m, Game.Balance());
        }
        finally
        {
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
        Assert.Equal("More bonus games please", Game.Web.Posts[posts]["entry.40992678"]);
        Assert.Equal("Thank you so much!", Game.Text("BodyMessageUI"));
        Assert.Equal(100000, PlayerPrefs.GetInt("PlaySessionsCount"));

        Game.Wait(0.5f);
        Game.Click("RateUs_btn");
        Game.Click("Star5_btn");
        Game.Click("rateUs_btn");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.slots", Game.Log.ToString());
        Assert.False(Game.Find("RateUsUI").activeSelf);
    }

    [Fact]
    public void RewardedAd_ShowsOnceReadyAndPaysWhenWatched()
    {
        Game.Load("slot");
        Game.Click("Play_btn");
        Assert.False(Game.Find("RewardedAd_btn").activeSelf);
        Game.Wait(2.5f);
        Assert.True(Game.Find("RewardedAd_btn").activeSelf);
        Game.Click("RewardedAd_btn");
        Assert.Equal("You got 500 coins!", Game.Text("BodyMessageUI"));
        Assert.Equal(5500m, Game.Balance());
        Assert.Equal(5500m, decimal.Parse(PlayerPrefs.GetString("money")));
    }

    [Fact]
    public void NetworkTime_ComesFromTheTimeServer()
    {
        using (var server = new NtpServerStub.NtpServer(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            DateTime time = NtpClient.GetNetworkTime(new IPEndPoint(IPAddress.Loopback, server.Port));
            Assert.InRange((time - DateTime.Now).TotalSeconds, -2, 2);
        }
    }
}
