/*
 * Checks the intro's version check. With a matching version the intro moves on past its images to
 * sign-in. A newer server version shows its update text, and tapping update opens the store page
 * and asks the engine to quit. An unreachable server shows the [00002] message, and the game stays
 * in the intro.
 */
using System.Collections.Generic;
using Xunit;

public class IntroTests
{
    [Fact]
    public void SameVersionMovesOnToTheSignIn()
    {
        using var play = new Play();
        play.Run("wait 0.5");
        Assert.False(Play.Shown("VersionCheckObj"));
        Assert.False(Play.Shown("LoadingPanel"));
        play.Run("wait 3");
        Assert.False(Play.Shown("PresentImg"));
        Assert.True(Play.Shown("NextImg"));
        play.Run("wait 3");
        Assert.NotEqual("00_NewGameIntro", play.Scene);
    }

    [Fact]
    public void NewerVersionOffersTheUpdate()
    {
        // The reply's game_ver and update text override the default version reply.
        using var play = new Play(new() { ["WFAN_PresentGameVerInfo"] =
            "{\"UserInfo\":[{\"game_ver\":\"1_09_00\",\"game_update_contents\":\"new stages\"}]}" });
        play.Run("wait 1");
        Assert.True(Play.Shown("VersionCheckObj"));
        Assert.Equal("new stages", Play.Label("VersionContentsLB"));
        string said = play.Run("tap GameVersionUpdate");
        Assert.Contains("play.google.com/store/apps/details", said);
        Assert.True(UnityEngine.Engine.QuitRequested);
    }

    [Fact]
    public void UnreachableServerShowsTheMessage()
    {
        // The server points at a local port where nothing answers, so the first request fails.
        using var play = new Play(server: "http://127.0.0.1:9/");
        play.Run("wait 1");
        Assert.StartsWith("[00002]", Play.Label("MessageLB"));
        Assert.True(Play.Shown("MessageBoxObj"));
        play.Run("tap ClickMessageBoxClose");
        Assert.False(Play.Shown("MessageBoxObj"));
        Assert.Equal("00_NewGameIntro", play.Scene);
    }
}
