/*
 * Drives the mail, missions, settings and guide screens through the Play harness. Each test builds
 * a fresh Play, calls Home to reach the home screen, then sends tap, type, key and wait commands
 * and checks the active scene, label texts, visibility and static fields of the screen classes.
 * Some tests overlay a server reply to force a branch, such as a chest with no key or a rejected
 * coupon. The mail test disposes its first Play before it builds the second, because constructing
 * a Play redirects the console and the preferences path.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Mail and chests, missions, settings and the game guide, each run from the start through home.
public class PostTests
{
    /// <summary>
    /// Finds the row by object name, then its direct child through transform.Find. A missing row or
    /// child throws a NullReferenceException rather than failing an assertion, which still fails
    /// the test.
    /// </summary>
    static string Row(string row, string label) => Play.Object(row).transform.Find(label).GetComponent<UILabel>().text;

    [Fact]
    public void MailListsClaimsAndOpensChests()
    {
        using (var play = new Play())
        {
            play.Home();
            play.Run("tap GotoPost", "wait 3");
            // Tabs 1, 3 and 5 have mail; the last of them opens, its chests listed.
            Assert.Equal("30_NewPost", play.Scene);
            // The indices are zero-based, so index 4 is the fifth tab, whose container holds the
            // chest rows checked next.
            Assert.True(Play.Shown("TabNewImg[0]") && Play.Shown("TabNewImg[2]") && Play.Shown("TabNewImg[4]"));
            Assert.False(Play.Shown("TabNewImg[1]"));
            Assert.Equal("일반 재료 보물상자", Row("PostChest001", "TitleLB"));
            // Checking the parent's name proves the chest rows were placed under the fifth tab's
            // container and not another tab's.
            Assert.Equal("TabContents[4]", Play.Object("PostChest002").transform.parent.name);

            play.Run("tap TabClick Tab1", "wait 2");
            Assert.Equal("TabContents[0]", Play.Object("Post000").transform.parent.name);
            Assert.Equal("3시간 남음", Row("Post002", "RemainTimeLB"));
            // The reference is taken before the claim. Unity's overloaded bool turns false once an
            // object is destroyed, so the Assert.False below proves this row was removed. The name
            // lookup that follows finds whichever row now carries the name Post001.
            GameObject claimed = Play.Object("Post001");
            play.Run("tap Post001 OnClick", "wait 2");
            Assert.False(claimed);
            Assert.True(Play.Shown("Post001"));
            Assert.False(Play.Shown("PostRewardMessagePanel"));

            // Opening a chest from the fifth tab swaps the list for the 3D chest view. The reward
            // sprite and count are filled in before the chest is tapped, but the Rewards group
            // only appears 1.5 seconds after the tap.
            play.Run("tap TabClick Tab5", "wait 2", "tap PostChest001 OnClick", "wait 2");
            Assert.True(Play.Shown("ThreeDUI") && Play.Shown("Chest_NMaterial"));
            Assert.False(Play.Shown("Main_Panel"));
            Assert.Equal("M_074", Play.Object("RewardMaterialImg_02").GetComponent<UISprite>().spriteName);
            Assert.Equal("3", Play.Label("RewardCnt"));
            Assert.False(Play.Shown("Rewards"));
            play.Run("tap Chest_NMaterial OnClick", "wait 1.5");
            Assert.True(Play.Shown("Rewards"));
            // The list comes back once the opened chest has closed.
            play.Run("tap Click3DUIClose", "wait 0.5");
            // The view is still up 0.5 seconds after the close and gone after a further second, so
            // the close plays out over time between those two checks.
            Assert.True(Play.Shown("ThreeDUI"));
            play.Run("wait 1");
            Assert.False(Play.Shown("ThreeDUI"));
            Assert.True(Play.Shown("Main_Panel") && Play.Shown("PostChest000"));
        }
        // This overlay returns one chest with a key_cnt of 0 and an item image. The test expects
        // tapping the chest to give nothing and to ask a yes/no question instead. Answering yes
        // goes to the store with the post scene recorded as the scene to return to, and with the
        // ninth tab (index 8) selected.
        using (var play = new Play(new() { ["WFAN_UserPostChestInfo_S"] =
            "{\"UserInfo\":[{\"post_kind_cnt\":1,\"imgname\":\"I_012\",\"key_cnt\":0}]}" }))
        {
            play.Home();
            play.Run("tap GotoPost", "wait 3", "tap PostChest000 OnClick", "wait 2");
            Assert.True(Play.Shown("Chest_Item") && Play.Shown("YesNoMessagePanel"));
            Assert.Equal("I_012", Play.Object("RewardItemImg").GetComponent<UISprite>().spriteName);
            play.Run("tap Chest_Item OnClick", "wait 2");
            Assert.False(Play.Shown("Rewards"));
            play.Run("tap Click_YesBtn", "wait 3");
            Assert.Equal("40_NewStore", play.Scene);
            Assert.Equal("30_NewPost", (string)GMNewStore._pssStoreBeforeScene);
            Assert.True(Play.Shown("TabSelectImg[8]"));
        }
    }

    [Fact]
    public void MissionsShowTabsAndClaimFinishedOnes()
    {
        using var play = new Play();
        play.Home();
        play.Run("tap GotoResults", "wait 3");
        Assert.Equal("60_NewResults", play.Scene);
        Assert.True(Play.Shown("TabNewImg[0]") && Play.Shown("TabNewImg[2]") && Play.Shown("TabSelectImg[2]"));
        Assert.False(Play.Shown("TabNewImg[1]") || Play.Shown("TabNewImg[3]"));
        // TotalMission sits under TopContentsPoint and not in the tab lists, so the overall
        // mission is laid out apart from the per-tab rows.
        Assert.Equal("TopContentsPoint", Play.Object("TotalMission").transform.parent.name);
        Assert.Equal("레벨 10 달성", Row("TotalMission", "TitleLB"));
        Assert.Equal("1 / 5", Row("Mission_002", "CompleteCntLB"));
        Assert.Equal("골드 5,000", Row("Mission_001", "RewardLB"));
        // activeSelf reads the child's own flag regardless of its parents, so a claimed mission is
        // told apart from a claimable one even if the row itself were hidden.
        Assert.True(Play.Object("Mission_003").transform.Find("RewardCompleteImg").gameObject.activeSelf);
        Assert.False(Play.Object("Mission_003").transform.Find("RewardBtn").gameObject.activeSelf);

        GameObject unfinished = Play.Object("Mission_002");
        // Run returns only what was printed during these commands, so the hint text must come from
        // this tap. The unfinished row must survive the tap.
        Assert.Contains("미션을 달성하면", play.Run("tap Mission_002 OnClick", "wait 2"));
        Assert.True(unfinished);
        GameObject finished = Play.Object("Mission_001");
        // Same destroyed-reference check as in the mail test: a finished mission's row is removed
        // when it is claimed, and a row with the same name is shown afterwards.
        play.Run("tap Mission_001 OnClick", "wait 2");
        Assert.False(finished);
        Assert.True(Play.Shown("Mission_001"));
        Assert.False(Play.Shown("RewardMessagePanel"));
    }

    /// <summary>
    /// Prefixes of the blind objects; each option's Blinds[1] is checked to read that option's
    /// on/off state.
    /// </summary>
    static readonly string[] Options = { "DisplayOffProtect", "Vibration", "PushAlram", "ChallengeDP", "BGM", "Effect" };

    [Fact]
    public void SettingsSaveAndReadBackCouponLinksAndIdChange()
    {
        using var play = new Play(new() { ["WFAN_UserCooponInfoAndReward_SI"] =
            "{\"UserInfo\":[{\"resultVal\":\"쿠폰 번호를 확인해 주세요\"}]}" });
        play.Home();
        play.Run("tap GotoSetting", "wait 3");
        Assert.Equal("80_NewSetting", play.Scene);
        // At the start every option except ChallengeDP shows Blinds[1]. The taps below flip each
        // one, and after saving, leaving and reopening the screen the expected states are exactly
        // reversed. This proves the choices were written to the per-test prefs file and read back.
        foreach (string option in Options)
            Assert.Equal(option != "ChallengeDP", Play.Shown(option + "Blinds[1]"));
        play.Run("tap ClickDisplayOffProtectBtn OffBtn", "tap ClickVibrationBtn OffBtn", "tap ClickPushAlramBtn OffBtn", "wait 1",
            "tap ClickChallengeDPBtn OnBtn", "tap ClickBGMBtn OffBtn", "tap ClickEffectBtn OffBtn", "tap ClickGameManagerSaveBtn");
        Assert.Equal("게임관리 설정이 정상적으로 적용되었습니다", Play.Label("MessageLB"));
        play.Run("tap MessageBoxClose", "tap ClickBackBtn", "wait 3", "tap GotoSetting", "wait 3");
        foreach (string option in Options)
            Assert.Equal(option == "ChallengeDP", Play.Shown(option + "Blinds[1]"));

        // The coupon is submitted with nothing typed. The overlaid reply's resultVal text must
        // reach MessageTitleLB, while MessageBoxPanel stays hidden.
        play.Run("tap ClickCooponInputGo", "type InputLB", "tap ClickCooponNumInputOk", "wait 1");
        Assert.Equal("쿠폰 번호를 확인해 주세요", Play.Label("MessageTitleLB"));
        Assert.False(Play.Shown("MessageBoxPanel"));

        // Link buttons only print the address they would open, so the captured output is searched
        // for it.
        string links = play.Run("tap ClickCafeGo", "tap ClickGuideGo", "tap ClickPersonInfoBtn");
        Assert.Contains("community.example/gamecafe/book5084889", links);
        Assert.Contains("community.example/gamecafe/130", links);

        // Notice and attendance open their own scenes, and each back button must return to
        // settings rather than home.
        play.Run("tap ClickNoticeGo", "wait 3");
        Assert.Equal("01_NewNoticeScene", play.Scene);
        play.Run("tap ClickBackBtn", "wait 3", "tap ClickAttendGo", "wait 3");
        Assert.Equal("85_NewAttend", play.Scene);
        play.Run("tap ClickBackBtn", "wait 3");
        Assert.Equal("80_NewSetting", play.Scene);

        // The typed id must end up in GMNewHome._googleID, which the rest of the game reads as the
        // current user's id.
        play.Run("tap ClickManagerIDChangeWindowOpen", "type AdminInputIDLB tester02", "tap ClickIDInputOk", "wait 1");
        Assert.Equal("tester02", (string)GMNewHome._googleID);
        Assert.Equal("ID 변경처리가 완료되었습니다", Play.Label("AdminMessageTitleLB"));
    }

    [Fact]
    public void GuidePagesReturnsHomeAndStartsStageOne()
    {
        using var play = new Play();
        play.Home();
        play.Run("tap GotoGuide", "wait 3");
        Assert.True(Play.Shown("BookImgs[0]") && Play.Shown("TopBar"));
        // Each page has its own arrow, indexed by page. Four right taps reach page 4, where the
        // top bar is hidden; the left arrow on that page returns to page 3, where the bar is shown
        // again.
        play.Run("tap RightBtnClick RightArrowBtns[0]", "tap RightBtnClick RightArrowBtns[1]",
            "tap RightBtnClick RightArrowBtns[2]", "tap RightBtnClick RightArrowBtns[3]");
        Assert.True(Play.Shown("BookImgs[4]"));
        Assert.False(Play.Shown("BookImgs[3]") || Play.Shown("TopBar"));
        play.Run("tap LeftBtnClick LeftArrowBtns[3]");
        Assert.True(Play.Shown("BookImgs[3]") && Play.Shown("TopBar"));
        play.Run("tap ClickBackBtn", "wait 2");
        Assert.Equal("01_NewHomeScene", play.Scene);

        play.Run("tap GotoGuide", "wait 3");
        // Eight right taps from page 0 reach the last page, BookImgs[8]. Its right arrow does not
        // turn a page; it starts stage 1-1.
        for (int i = 0; i < 8; i++) play.Run("tap RightBtnClick RightArrowBtns[" + i + "]");
        Assert.True(Play.Shown("BookImgs[8]"));
        string said = play.Run("tap RightBtnClick RightArrowBtns[8]");
        // The stage load is asked for in stage mode, stage 1-1 (the fight itself is another job's).
        Assert.True(play.Scene == "202_Stage" || said.Contains("scene 202_Stage"));
        Assert.Equal("stage", (string)GMNewItemSelect._pssModeName);
        Assert.Equal("202_Stage", (string)GMNewStageSelect._pssStageSceneName);
        // The extra second lets the stage load run before the slot labels and stage fields are
        // read.
        play.Run("wait 1");
        Assert.False(Play.Shown("Item1NumLB"));   // no loadout on this path: the item slots are empty
        Assert.Equal(1, (int)GMNewStageSelect._psiStageID1);
        Assert.Equal(1, (int)GMNewStageSelect._psiStageID2);
        Assert.True((bool)GMNewItemSelect._isClickAItem04);
        // _psbPlayFirst is expected to be false once the guide has started the first stage.
        Assert.False((bool)GMNewGameGuide._psbPlayFirst);
    }
}
