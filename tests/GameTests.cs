/*
 * Exercises the in-game side through the shared GameTest harness: sound and music on the sound
 * controller, the stored ad rates and how a network is chosen, banner timing, ad removal, the
 * video-ad reward dialog, the result dialogs and the plate's drop sound. Each test drives the game
 * with player commands, seeded rolls and PlayerPrefs. It then checks the log, scene objects and
 * static config. Several tests depend on order inside them, such as clearing the log before
 * checking that nothing new is logged, or hiding a dialog before the next round so its active flag
 * reflects only that round.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest
{
    [Fact]
    public void SoundsPlayOnceOrLoopPropSoundsAreThrottledAndMusicToggles()
    {
        SoundController sound = SoundController.Instance;
        AudioSource effects = Find<AudioSource>("SoundController");
        // Looping a cut sound and then playing a click checks that a one-shot play clears the loop
        // flag left by the previous call.
        sound.PlaySound(ESoundFX.Cut1, true);
        Assert.Equal("sound_cut1", effects.clip.name);
        Assert.True(effects.loop && effects.isPlaying);
        sound.PlaySound(ESoundFX.Click);
        Assert.False(effects.loop);
        Assert.Equal("SoundController plays sound_click once at volume 1", log.Last());

        // Six quick calls log only five plays, so prop sounds are capped. After three seconds one
        // more call is still dropped and only the call after it plays, which fixes both the window
        // and the count of the throttle.
        for (int i = 0; i < 6; i++) sound.PlayPropSound(ESoundFX.GetItem);
        Assert.Equal(5, log.Count(l => l.Contains("sound_getitem")));
        player.Do("wait 3");
        sound.PlayPropSound(ESoundFX.GetItem);
        Assert.Equal(5, log.Count(l => l.Contains("sound_getitem")));
        sound.PlayPropSound(ESoundFX.GetItem);
        Assert.Equal(6, log.Count(l => l.Contains("sound_getitem")));

        // ToggleBgMusic(true) stops the music and false restarts it, so the argument acts as a
        // mute flag.
        sound.ToggleBgMusic(true);
        Assert.False(Find<AudioSource>("BgMusic").isPlaying);
        sound.ToggleBgMusic(false);
        Assert.True(Find<AudioSource>("BgMusic").isPlaying);
    }

    [Fact]
    public void RemoteRateUnderAWeekOldIsUsedWithoutARequestAndNoAnswerKeepsTheRate()
    {
        // The stored rate string is loaded on Restart without a request, and the log shows the
        // early-exit message instead.
        PlayerPrefs.SetString("KM_ADRATE", "10:80:10");
        Restart();
        Assert.Equal(new[] { 10, 80, 10 }, KMADFactory.adRates);
        Assert.Contains("Yield Break......", log);

        // Backdating the last update nine days puts it past a week, so the next start asks for new
        // rates. The loop pumps frames for up to 1000 rounds of 10 ms until the failure is logged.
        PlayerPrefs.SetString("LAST_UPDATE_RATE_AT", DateTime.Now.AddDays(-9).ToString());
        Restart();
        // The ad server's name is not served here: the request fails.
        for (int i = 0; i < 1000 && !log.Contains("No AD Rate Result."); i++)
        {
            Thread.Sleep(10);
            Engine.Frame();
        }
        Assert.Contains("No AD Rate Result.", log);
        // A failed request leaves the rates read from PlayerPrefs in place.
        Assert.Equal(new[] { 10, 80, 10 }, KMADFactory.adRates);
    }

    [Fact]
    public void AdNetworkIsPickedByTheRunningTotalOfTheRates()
    {
        // With rates 20:30:50 the running totals are 20, 50 and 100. Roll 19 falls under 20 and
        // picks the first network, roll 20 reaches the second band, and roll 50 lands in the
        // third, which shows a banner.
        KMADFactory.SetupADRate("20:30:50");
        NextRoll(19);
        Assert.IsType<KMAD_AdMobFullScreen>(KMADFactory.CreateNewAD());
        NextRoll(20);
        Assert.IsType<KMAD_Chartboost>(KMADFactory.CreateNewAD());
        NextRoll(50);
        IKMADNetwork banner = KMADFactory.CreateNewAD();
        banner.ShowAD();
        Assert.Contains(KMADBannerType.AdMobBanner, KMADManager.Instance.showedADBanners);
    }

    [Fact]
    public void BannerIsHiddenAfterFifteenSeconds()
    {
        KMADManager.Instance.ShowADBanner();
        // Waiting 14.5 s keeps the banner and another 0.5 s removes it, which brackets the
        // 15-second limit.
        player.Do("wait 14.5");
        Assert.NotEmpty(KMADManager.Instance.showedADBanners);
        player.Do("wait 0.5");
        Assert.Empty(KMADManager.Instance.showedADBanners);
        Assert.Contains("AdMob: banner removed", log);
    }

    [Fact]
    public void AdsDoNothingOnceRemoved()
    {
        KMADManager ads = KMADManager.Instance;
        ads.InitAD();
        ads.ShowAD();
        Assert.Contains(log, l => l.StartsWith("=============== Creating new ad"));

        // Clearing the log after RemoveAD makes the last check see only what the later calls log,
        // since the earlier ShowAD already logged ad creation.
        ads.RemoveAD();
        log.Clear();
        ads.InitAD();
        ads.ShowAD();
        ads.ShowADBanner();
        Assert.DoesNotContain(log, l => l.Contains("Creating new ad") || l.StartsWith("AdMob") || l.StartsWith("Chartboost"));
    }

    [Fact]
    public void VideoAdWatchedToTheEndGivesTheBonusAndASkippedOrClosedOneOnlyEndsTheOffer()
    {
        player.Do("click Play");
        player.Do("show DialogFailedWithVideoAD");
        // The default ad result raises the coins from zero to VIDEO_AD_BONUS_COINS, saves the
        // total as a string and swaps the failure dialog for the statistics one.
        player.Do("click Watch Video");
        Assert.Equal(GameUIController.VIDEO_AD_BONUS_COINS, ConfigManager.totalCoins);
        Assert.Equal(ConfigManager.totalCoins.ToString(), PlayerPrefs.GetString("TOTAL_COINS"));
        Assert.False(Obj("DialogFailedWithVideoAD").activeSelf);
        Assert.True(Obj("DialogStatistics").activeSelf);

        // DialogStatistics is hidden before each round so its active flag shows only what that
        // round did.
        Obj("DialogStatistics").SetActive(false);
        // A skipped result still opens the statistics dialog but leaves the coins where the first
        // round put them.
        Advertisement.resultForTest = ShowResult.Skipped;
        player.Do("show DialogFailedWithVideoAD");
        player.Do("click Watch Video");
        Assert.Equal(GameUIController.VIDEO_AD_BONUS_COINS, ConfigManager.totalCoins);
        Assert.True(Obj("DialogStatistics").activeSelf);

        Obj("DialogStatistics").SetActive(false);
        player.Do("show DialogFailedWithVideoAD");
        player.Do("click Close");
        Assert.False(Obj("DialogFailedWithVideoAD").activeSelf);
        Assert.True(Obj("DialogStatistics").activeSelf);
    }

    [Fact]
    public void ResultDialogsShowTheLevelScoreBestsAndTheMarginBadge()
    {
        player.Do("click Play");
        // The fields are set before the dialogs are shown, so the expected texts come from them:
        // level 7 with best 9, and score 1234 with best 2000.
        GameController.Instance.curLevelNum = 7;
        GameController.Instance.curScore = 1234;
        GameController.Instance.succMarginType = EMarginType.Great;
        ConfigManager.bestLevelNum = 9;
        ConfigManager.bestScore = 2000;
        player.Do("show DialogStatistics");
        player.Do("show DialogSucceed");

        Assert.Equal(new[] { "7", "9", "1234", "2000" },
            new[] { "Level", "Best Level", "Score", "Best Score" }.Select(name => Find<Text>(name).text));
        // Only the badge that matches succMarginType, Great here, is active.
        Assert.Equal(new[] { false, true, false },
            new[] { "Good", "Great", "Excellent" }.Select(name => Obj(name).activeSelf));
    }

    [Fact]
    public void PlatePlaysTheDropSoundOncePerFood()
    {
        player.Do("click Play");
        string food = GlobalManager.foodNameFromMenu;
        ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("_Prefabs/FoodObjs/" + food), Vector3.zero, Quaternion.identity)).name = "Second";
        // Two collisions of the same food and one of the hook log the drop sound only once.
        player.Do("collide " + food + " Plate");
        player.Do("collide " + food + " Plate");
        player.Do("collide Hook Plate");
        Assert.Single(log, l => l.Contains("sound_fooddrop"));
        player.Do("collide Second Plate");
        Assert.Equal(2, log.Count(l => l.Contains("sound_fooddrop")));
    }
}
