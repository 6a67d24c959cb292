/*
 * Starts the game with default or overridden server replies and checks the route from the start to
 * home, and what the home screen turns on from its replies. It also covers duplicate login,
 * character choice, the first pet draw, ad rewards with their daily limits, the back key and
 * attendance. Static fields such as GMNewHome._googleID and GMNewStore._pssStoreBeforeScene are
 * read after the steps that set them.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class HomeTests
{
    [Fact]
    public void StartReachesHomeWithTheAccountsFigures()
    {
        using var play = new Play();
        // From a fresh start the waits carry the intro and the sign-in through. With the default
        // notices, entering home lands on the notice scene first.
        play.Run("wait 8", "wait 3", "tap EnterMainHome", "wait 5");
        Assert.Equal("01_NewNoticeScene", play.Scene);
        Assert.False(string.IsNullOrEmpty(GMNewHome._googleID));
        play.Run("tap ClickBackBtn", "wait 5");
        Assert.Equal("01_NewHomeScene", play.Scene);
        // These labels show the account figures from the default replies.
        Assert.Equal("Lv 2. player", Play.Label("LvNameLB"));
        Assert.Equal("100,000", Play.Label("GoldLB"));
        Assert.Equal("100", Play.Label("GamLB"));
        Assert.Equal("20", Play.Label("ActionLB"));
    }

    [Fact]
    public void HomeOpensWithOnlyWhatItsRepliesTurnOn()
    {
        // The badges are kept apart because the second Play expects exactly these, plus the ad
        // panel, to be on.
        string[] badges = { "PostNew", "NoticeNew", "ResultsNew" };
        // Zero alarm counts and a package count of 1 should turn every badge and the package ad
        // panel off.
        using (var play = new Play(new()
        {
            ["WFAN_UserAlarmCheck_S"] = "{\"UserInfo\":[{\"post_cnt\":0,\"event_cnt\":0,\"mission_cnt\":0}]}",
            ["WFAN_UserPackageAD_SI"] = "{\"UserInfo\":[{\"package_today_count\":1}]}"
        }))
        {
            play.Home();
            Assert.Equal("01_NewHomeScene", play.Scene);
            // Passing the name as the message makes a failure say which object was wrongly shown.
            foreach (string name in badges.Concat(new[] { "InventoryNew", "BookNew", "FriendNew", "PetPackageADPanel", "PetMachinePanel",
                "PetBtn", "MessageBoxObj", "ConnectionKillMessageBoxObj", "GameExitPanel", "ChargePanel", "MainNoticePanel" }))
                Assert.False(Play.Shown(name), name);
            // Among the active indexed Game objects, only player 0 and background 0 may be shown,
            // in that order.
            Assert.Equal(new[] { "GamePlayer[0]", "GameBG[0]" },
                UnityEngine.Engine.Objects.Where(o => o.name.StartsWith("Game") && o.name.Contains('[') && o.activeInHierarchy).Select(o => o.name));
        }
        // Counts of 2 turn the badges on, and a package count of 0 shows the package ad panel.
        using (var play = new Play(new()
        {
            ["WFAN_UserAlarmCheck_S"] = "{\"UserInfo\":[{\"post_cnt\":2,\"event_cnt\":2,\"mission_cnt\":2}]}",
            ["WFAN_UserPackageAD_SI"] = "{\"UserInfo\":[{\"package_today_count\":0}]}"
        }))
        {
            play.Home();
            foreach (string name in badges.Append("PetPackageADPanel")) Assert.True(Play.Shown(name), name);
        }
    }

    [Fact]
    public void WithoutNoticesTheDoorGoesStraightHome()
    {
        // An empty notice list makes the same steps land directly on home.
        using var play = new Play(new() { ["WFAN_NoticeInfo"] = "{\"UserInfo\":[]}" });
        play.Run("wait 8", "wait 3", "tap EnterMainHome", "wait 5");
        Assert.Equal("01_NewHomeScene", play.Scene);
    }

    [Fact]
    public void DuplicateLoginEndsTheGame()
    {
        // A resultVal of 0 from the phone check shows the connection-kill message with code
        // [00001]. Closing it asks the engine to quit.
        using var play = new Play(new() { ["WFAN_PhoneIDCheck_S"] = "{\"UserInfo\":[{\"resultVal\":0}]}" });
        play.Home();
        Assert.StartsWith("[00001]", Play.Label("ConnectionKillMessageLB"));
        play.Run("tap ConnectionKillMessageClose");
        Assert.True(UnityEngine.Engine.QuitRequested);
    }

    [Fact]
    public void ChoosingACharacterShowsItsWeaponAndPet()
    {
        // Choosing the third character sets the selected kind to 3 and switches the shown player
        // and background. It also places the pet P_001 under Pet_Fly.
        using var play = new Play(new() { ["WFAN_UserCharWeaponInfo_S"] = "{\"UserInfo\":[{\"weapon_id\":4}]}" });
        play.Home();
        play.Run("tap PlayerKindSelect Player03", "wait 3");
        Assert.Equal(3, (int)GMNewHome._selectedPlayerKind);
        Assert.True(Play.Shown("GamePlayer[23]"));
        Assert.True(Play.Shown("GameBG[2]"));
        Assert.Equal("기사 스토리", Play.Label("StoryTitleLB"));
        Assert.Equal("Pet_Fly", Play.Object("P_001").transform.parent.name);
    }

    [Fact]
    public void NewAccountDrawsAPetThenOpensTheGuide()
    {
        // An empty selected-pet reply marks a new account, so the pet machine opens on reaching
        // home.
        using var play = new Play(new() { ["WFAN_SelectedMyPetInfo_S"] = "{\"UserInfo\":[]}" });
        play.Home();
        Assert.True(Play.Shown("PetMachinePanel"));
        play.Run("tap Click_PetMachineBtn", "wait 2");
        Assert.Equal("C", Play.Label("PetLevelLB"));
        Assert.Equal("P_001_Img", Play.Object("PetImg").GetComponent<UISprite>().spriteName);
        string said = play.Run("tap Click_PetCompleteBtn", "wait 1");
        Assert.True(GMNewGameGuide._psbPlayFirst);
        // The guide scene may already be loaded, or only reported in Run's returned output.
        Assert.True(play.Scene == "04_NewGameGuide" || said.Contains("scene 04_NewGameGuide"));
    }

    [Fact]
    public void AdRewardsWithinTheDailyLimits()
    {
        using var play = new Play();
        play.Home();
        // The first onyx ad raises GamLB from 100 to 110. The second is refused without showing an
        // ad, while the gold ad remains available because each kind keeps its own limit.
        string said = play.Run("tap ClickRewardADShow OnicsChargeBtn", "wait 2");
        Assert.Contains("ad shown", said);
        Assert.Contains("toast: 10 오닉스가 지급되었습니다", said);
        Assert.Equal("110", Play.Label("GamLB"));
        said = play.Run("tap ClickRewardADShow OnicsChargeBtn", "wait 2");
        Assert.DoesNotContain("ad shown", said);
        Assert.Equal("오닉스 보상 광고는 하루에 한번만 가능합니다", Play.Label("MessageLB"));
        said = play.Run("tap ClickRewardADShow GoldChargeBtn", "wait 2");
        Assert.Contains("toast: 1,000 골드가 지급되었습니다", said);
    }

    [Fact]
    public void ActionAdStopsAfterFiveADay()
    {
        // A count_action_ad_show of 5 is already at the daily cap, so the action ad is refused
        // with a message.
        using var play = new Play(new() { ["WFAN_UserAllInfo_S"] = "{\"UserInfo\":[{\"name\":\"p\",\"char_id\":1,\"weapon_id\":1,\"gam\":0,\"gold\":0,\"action\":20,\"action_plus\":0,\"fpoint\":0,\"level_id\":2,\"exp\":1,\"next_exp\":9,\"count_onics_ad_show\":1,\"count_action_ad_show\":5,\"action_plus_time\":\"2017-01-05 00:00:00\"}]}" });
        play.Home();
        string said = play.Run("tap ClickRewardADShow ActionChargeBtn", "wait 2");
        Assert.DoesNotContain("ad shown", said);
        Assert.Equal("행동력 보상 광고는 하루에 5번만 가능합니다", Play.Label("MessageLB"));
    }

    [Fact]
    public void MenuButtonsAndTheBackKey()
    {
        using var play = new Play();
        play.Home();
        // The escape key opens the exit panel, and No closes it again.
        play.Run("key escape");
        Assert.True(Play.Shown("GameExitPanel"));
        play.Run("tap ClickGameExitNoBtn");
        Assert.False(Play.Shown("GameExitPanel"));
        string said = play.Run("tap GotoStore", "wait 1");
        // Before leaving, GotoStore records home as the store's return scene.
        Assert.Equal("01_NewHomeScene", GMNewStore._pssStoreBeforeScene);
        Assert.True(play.Scene == "40_NewStore" || said.Contains("scene 40_NewStore"));
    }

    [Fact]
    public void AttendanceOpensAndItsBackButtonReturnsHome()
    {
        // An attend_check of 0 sends the game to attendance as soon as home is reached, and back
        // returns to home.
        using var play = new Play(new() { ["WFAN_UserAttendCheck_S"] = "{\"UserInfo\":[{\"attend_check\":0}]}" });
        play.Home();
        Assert.Equal("85_NewAttend", play.Scene);
        play.Run("tap ClickBackBtn");
        Assert.Equal("01_NewHomeScene", play.Scene);
    }
}
