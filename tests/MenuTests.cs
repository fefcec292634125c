/*
 * Covers the menu scene, the shared GUI and music objects and the reward-video handlers, through
 * Play, direct calls and PlayerPrefs. A Play built with a setup action, as in the no-ads and
 * muted-music tests, gets those prefs for the scene it starts. The checks here take each Out as
 * holding only the lines printed since the previous Out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void GameButtonsAppearOneByOneAndATapLoadsTheGameThroughLoadingAndAnAd()
    {
        var p = new Play("Menu");
        p.Out();
        p.Do("wait 0.1");
        // After 0.1 s only the first button, Laundry, has appeared; Tent shows within another 0.7
        // s.
        Assert.Equal("show Laundry\n", p.Out());
        p.Do("wait 0.7");
        Assert.Contains("show Tent", p.Out());
        p.Do("tap Cleaning; wait 0.1");
        // The order matters: the loading scene, then an interstitial ad, then the chosen game.
        Assert.Contains("scene Loading\nad interstitial\nscene Cleaning\n", p.Out());
    }

    [Fact]
    public void WithoutAdsLoadsDirectlyAndAPurchaseDropsOnlyTheAd()
    {
        var p = new Play("Menu").Do("wait 1");
        // Goes to Socks with no loading scene in between, so the output must begin with that
        // scene.
        Play.One<LevelSelection>().SwitchToSceneWithoutAds("Socks");
        p.Out();
        p.Do("wait 0.1");
        Assert.StartsWith("scene Socks\n", p.Out());

        p = new Play("Menu", () => PlayerPrefs.SetInt("GAME_NOADS", 1)).Do("wait 1");
        p.Out();
        p.Do("tap Tent; wait 0.1");
        var o = p.Out();
        Assert.Contains("scene Loading\nscene Tent\n", o);
        // With GAME_NOADS at 1 the loading scene is kept and only the ad is dropped.
        Assert.DoesNotContain("ad interstitial", o);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        var p = new Play("Menu").Do("tap Quit");
        Assert.EndsWith("quit\n", p.Out());
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void TheChosenHelperIsSavedAndBecomesTheGamesHelper()
    {
        var p = new Play("Menu").Do("tap Helper0");
        Assert.Contains("anim Helper0 Wave", p.Out());
        // Tapping Helper0 saves its index 0 under PrincessId, which is read back with -1 as the
        // default for a missing key.
        Assert.Equal(0, PlayerPrefs.GetInt("PrincessId", -1));
        Play.One<LevelSelection>().SwitchToSceneWithoutAds("Socks");
        p.Do("wait 1");
        Assert.Contains("anim Helper0 HelperShow", p.Out());
    }

    [Fact]
    public void WithNoSavedHelperTheSecondIsUsed()
    {
        new Play("Socks");
        // No PrincessId has been saved, so the game falls back to the second helper, Helper1.
        Assert.Equal("Helper1", GUIManager.Instance.GetHelper().name);
    }

    [Fact]
    public void ClosingTheLevelsHidesThemAndShowsTheHouseAdAndMoreFindsItsManager()
    {
        var p = new Play("Menu").Do("wait 1; tap Close; tap More");
        var o = p.Out();
        Assert.Contains("anim Levels PopupHide\nshow HouseAd\n", o);
        Assert.DoesNotContain("error", o);
        Assert.NotNull(Play.Field(Play.One<MoreButtonClick>(), "moreManager"));
    }
}

public class GuiTests
{
    [Fact]
    public void TheHelperSpeaksItsClipsInTurnAndHidesWhenTheyEnd()
    {
        var p = new Play("Laundry").Do("wait 4");
        Assert.Contains("anim Helper1 HelperShow\n", p.Out().Replace("anim HelperBack PopupShow\n", ""));
        p = new Play("Laundry");
        var lines = new List<string>();
        // Eight half-second slices make four seconds, and each pair of slices is one second:
        // voice0 comes in the first second, voice1 in the second, voice17 in the third and the
        // hide in the fourth.
        for (int i = 0; i < 8; i++)
        {
            p.Do("wait 0.5");
            lines.Add(p.Out());
        }
        Assert.Contains("sound Helper1 voice0", lines[0] + lines[1]);
        Assert.Contains("sound Helper1 voice1", lines[2] + lines[3]);
        Assert.Contains("sound Helper1 voice17", lines[4] + lines[5]);
        Assert.Contains("anim Helper1 HelperHide", lines[6] + lines[7]);
    }

    [Fact]
    public void HelperBackHidesTheHelperAtOnceAndStopsItsClips()
    {
        var p = new Play("Laundry").Do("wait 0.6; tap HelperBack");
        Assert.Contains("anim HelperBack PopupHide\nanim Helper1 HelperHide\n", p.Out());
        p.Do("wait 4");
        Assert.DoesNotContain("Helper1", p.Out());
    }

    [Fact]
    public void OnlyOneHelperShowsAtATime()
    {
        var p = new Play("Cleaning").Do("wait 0.1");
        p.Out();
        GUIManager.Instance.ShowHelper(GUIManager.Instance.Helpers[0], 1f);
        // A second ShowHelper while one helper is already showing prints nothing.
        Assert.Equal("", p.Out());
    }

    [Fact]
    public void ADelayAppliesToTheNextPopupOnly()
    {
        var p = new Play("Cleaning").Do("wait 3");
        var gui = GUIManager.Instance;
        p.Out();
        gui.SetDelay(1f);
        gui.ShowPopUp(Play.Get("SuccessPopup"));
        // With a one-second delay the popup is still hidden at 0.9 s and shown by 1.1 s; the hide
        // afterward prints at once, so the delay was used up.
        p.Do("wait 0.9");
        Assert.Equal("", p.Out());
        p.Do("wait 0.2");
        Assert.Equal("anim SuccessPopup PopupShow\n", p.Out());
        gui.HidePopUp(Play.Get("SuccessPopup"));
        Assert.Equal("anim SuccessPopup PopupHide\n", p.Out());
    }

    [Fact]
    public void RestartLoadsTheSceneAgainWithFreshSingletonsAndHomeLoadsTheMenu()
    {
        var p = new Play("Cleaning");
        var old = GameClean.Instance;
        p.Out();
        p.Do("tap CompleteRestart; wait 0.2");
        Assert.Contains("analytics LevelRestart Cleaning  0\nscene Loading\nad interstitial\nscene Cleaning\n", p.Out());
        // The old singleton was destroyed by the reload, and the stub's == makes a destroyed
        // object equal null.
        Assert.True(old == null);
        Assert.NotSame(old, GameClean.Instance);
        Assert.True(GameClean.Instance != null);
        p.Do("tap FailureHome; wait 0.1");
        Assert.StartsWith("scene Menu\n", p.Out());
    }

    [Fact]
    public void TheMuteToggleStopsAndStartsTheMusicAndSavesIt()
    {
        var p = new Play("Tent").Do("tap Mute");
        // Tapping Mute sets muted, saves the text True under MusicMuted and stops the music; a
        // second tap plays Theme and saves False.
        Assert.True(Music.Instance.muted);
        Assert.Equal("True", PlayerPrefs.GetString("MusicMuted", ""));
        Assert.Contains("sound Music stop\n", p.Out());
        p.Do("tap Mute");
        Assert.Contains("sound Music Theme", p.Out());
        Assert.Equal("False", PlayerPrefs.GetString("MusicMuted", ""));
    }

    [Fact]
    public void MusicReadsMutedBack()
    {
        var p = new Play("Menu", () => PlayerPrefs.SetString("MusicMuted", "True"));
        Assert.True(Music.Instance.muted);
        Assert.True(GUIManager.Instance.MuteButton.isOn);
        // A saved True keeps the music silent from the start and leaves the toggle on.
        Assert.DoesNotContain("sound Music", p.Out());
    }
}

public class VideoAdTests
{
    [Fact]
    public void ALoadedVideoPaysOnceAndTheNextIsAskedFor()
    {
        new Play("Menu");
        int paid = 0;
        // With a video loaded, the reward callback runs once and another video is reported
        // available right after.
        VideoAdHandler.Instance.ShowRewardVideo(() => paid++);
        Assert.Equal(1, paid);
        Assert.True(VideoAdHandler.Instance.IsRewardedVideoAvailable());
        VideoAdHandler.Instance.ShowRewardVideo(() => paid++, null);
        Assert.Equal(2, paid);
    }

    [Fact]
    public void WithNoVideoLoadedNothingShowsAndOneIsAskedFor()
    {
        new Play("Menu");
        int paid = 0;
        // The example handler pays once and afterward reports no video; the instance's call then
        // pays nothing, yet leaves the example reporting one available.
        VideoAdHandlerExample.ShowRewardVideo(() => paid++);
        Assert.Equal(1, paid);
        Assert.False(VideoAdHandlerExample.IsRewardedVideoAvailable());
        VideoAdHandler.Instance.ShowRewardVideo(() => paid++);
        Assert.Equal(1, paid);
        Assert.True(VideoAdHandlerExample.IsRewardedVideoAvailable());
    }
}
