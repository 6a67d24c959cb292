/*
 * Tests the fight-selection screens from the home screen: the map, stage, story and daily lists,
 * the loadout, the challenge tower and the duel lobby. Start resets static fields before building
 * a Play, because statics outlive each Play and tests run one after another in the same process.
 * UserWith overlays the user reply with a chosen gold and action. Loads accepts either the fight
 * scene becoming active or the printed note that the scene table lacks it. Part and Text read
 * named children of a row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Choosing a fight, from the start: the world map, stage, story and daily selection, the loadout, the challenge
// tower and the duel lobby, up to the fight's scene being loaded.
public class SelectTests
{
    /// <summary>
    /// {0} and {1} are filled by plain string Replace in UserWith; string.Format would throw on the
    /// JSON's own braces. For example, UserWith(5000, 10) yields "gold":5000 and "action":10.
    /// </summary>
    const string User = "{\"UserInfo\":[{\"name\":\"player\",\"char_id\":1,\"weapon_id\":1,\"gam\":100,\"gold\":{0},\"action\":{1},\"action_plus\":0,\"fpoint\":1,\"level_id\":2,\"exp\":10,\"next_exp\":100,\"count_onics_ad_show\":0,\"count_action_ad_show\":0,\"action_plus_time\":\"2017-01-05 00:00:00\"}]}";

    // The game started afresh (the buffs, repeat and tower display that a phone keeps in memory start unset) and
    // taken to the home screen.
    static Play Start(Dictionary<string, string> replies = null)
    {
        // All four buffs, the repeat flag and the tower display option are cleared, so earlier
        // tests cannot leak a kept loadout into this one.
        GMNewItemSelect._isClickAItem01 = GMNewItemSelect._isClickAItem02 = GMNewItemSelect._isClickAItem03 = GMNewItemSelect._isClickAItem04 = false;
        GMNewItemSelect._isGameRepeatOn = false;
        NewSaveData._psiChallengeDP = 0;
        var play = new Play(replies);
        play.Home();
        // Every test starts from a confirmed home scene, so a later failure points at the screen
        // under test.
        Assert.Equal("01_NewHomeScene", play.Scene);
        return play;
    }

    static Dictionary<string, string> UserWith(int gold, int action) =>
        new() { ["WFAN_UserAllInfo_S"] = User.Replace("{0}", gold.ToString()).Replace("{1}", action.ToString()) };

    // The fight's scene was asked for: built if the scene table has it (the fights are later work), else named as missing.
    static void Loads(Play play, string printed, string scene) =>
        Assert.True(play.Scene == scene || printed.Contains("scene " + scene + " is not in the scene table"), printed);

    /// <summary>
    /// Uses transform.Find on the row, so only direct children are found; a missing row or part
    /// throws instead of returning null.
    /// </summary>
    static GameObject Part(string row, string name) => Play.Object(row).transform.Find(name).gameObject;

    static string Text(string row, string name) => Part(row, name).GetComponent<UILabel>().text;

    [Fact]
    public void MapOpensTheRegionsAndGoesHome()
    {
        // A canStart of 0 makes the tower screen show the stop button in place of the start
        // button.
        using var play = Start(new() { ["WFAN_UserCanGameStart_S"] = "{\"UserInfo\":[{\"canStart\":0}]}" });
        play.Run("tap GotoStageMainMap", "wait 2");
        Assert.Equal("200_StageMainMap", play.Scene);
        play.Run("touch Magic", "wait 3");
        Assert.Equal("201_StageSelect", play.Scene);
        Assert.Equal("파와산", Play.Label("StageTitleLB"));
        play.Run("tap ClickBackBtn", "wait 2", "touch UnLimit", "wait 3");
        Assert.Equal("401_UnLimitStageRank", play.Scene);
        Assert.False(Play.Shown("GameStartBtn"));   // the tower is closed today
        Assert.True(Play.Shown("GameStopBtn"));
        // The escape key on the map acts as back and returns home.
        play.Run("tap ClickBackBtn", "wait 2", "key escape", "wait 2");
        Assert.Equal("01_NewHomeScene", play.Scene);
    }

    [Fact]
    public void StageSelectionListsPagesAndMovesToTheLoadout()
    {
        using var play = Start();
        play.Run("tap GotoStageMainMap", "wait 2", "touch Knight", "wait 3");
        Assert.Equal("에베니르", Play.Label("StageTitleLB"));
        // On the first page of normal difficulty: 1-3 is complete, 1-4 is the current stage and
        // unlocked, 1-5 is locked, 1-6 sits on the second content page, and no left-page button
        // exists yet.
        Assert.True(Play.Shown("SelectedDiffPoint[0]"));
        Assert.Equal("1-3", Text("01_03", "StageNumLB"));
        Assert.Equal("돌 조각", Text("01_02", "RewardNameLB"));
        Assert.True(Part("01_03", "CompleteImg").activeSelf);
        Assert.True(Part("01_04", "PresentImg").activeSelf);
        Assert.False(Part("01_04", "LockImg").activeSelf);
        Assert.True(Part("01_05", "LockImg").activeSelf);
        Assert.Equal("StageContent[1]", Play.Object("01_06").transform.parent.name);
        Assert.False(Play.Shown("StageLeftBtn"));

        // After hard difficulty and the right page button, the first page's rows are gone, so
        // 01_04 is looked up as null rather than hidden.
        play.Run("tap ClickDiffPointBtn HardTitle", "wait 2", "tap ClickStageRightBtn", "wait 2");
        Assert.True(Play.Shown("SelectedDiffPoint[2]"));
        Assert.False(Play.Shown("SelectedDiffPoint[0]"));
        Assert.Null(Play.Object("01_04"));
        Assert.Equal("2-4", Text("02_04", "StageNumLB"));
        Assert.True(Play.Shown("StageLeftBtn"));
        play.Run("tap 02_05 OnClick", "wait 2");
        Assert.Equal("201_StageSelect", play.Scene);   // a locked stage stays
        play.Run("tap 02_04 OnClick", "wait 2");
        Assert.Equal("101_ItemSelect", play.Scene);
        // Hard is the third difficulty point (index 2) and is stored as level 3, along with world
        // 2 and stage 4.
        Assert.Equal((3, 2, 4), ((int)GMNewStageSelect._psiStageLevel, (int)GMNewStageSelect._psiStageID1, (int)GMNewStageSelect._psiStageID2));
    }

    [Fact]
    public void StorySelectionOpensPrologueOrLoadout()
    {
        // Gold 100000 but action 0: a playable story stage opens the loadout, and Play is refused
        // for lack of action.
        using var play = Start(UserWith(100000, 0));
        play.Run("tap GotoStoryStageSelect", "wait 3");
        Assert.Equal("론의\n모험", Play.Label("StoryTitleLB"));
        Assert.Equal("붉은 계곡", Text("01_03", "TitleLB"));
        Assert.Equal("Lv.30", Text("01_04", "LevelLB"));
        // Each refusal only prints a toast and leaves the scene unchanged.
        Assert.Contains("toast: 스토리 1을 먼저 플레이 해주세요", play.Run("tap 01_02 OnClick"));
        Assert.Contains("toast: 레벨 30 이상 플레이 할 수 있습니다", play.Run("tap 01_04 OnClick"));
        Assert.Equal("100_StoryStageSelect", play.Scene);

        play.Run("tap 01_03 OnClick", "wait 3");
        Assert.Equal("101_ItemSelect", play.Scene);
        Assert.True(Play.Shown("AItemLockImg"));   // no auto skill in a story
        play.Run("tap ClickPlay", "wait 2");
        Assert.Equal("행동력이 부족합니다", Play.Label("MessageLB"));
        play.Run("tap ClickBackBtn", "wait 3");
        Assert.Equal("100_StoryStageSelect", play.Scene);
        // Story 1-1 loads its own scene directly, while 1-3 went through the loadout.
        Loads(play, play.Run("tap 01_01 OnClick", "wait 2"), "102_StoryStage01_01");
    }

    [Fact]
    public void DailySelectionGoesToTheLoadoutInDailyMode()
    {
        using var play = Start();
        play.Run("tap GotoDailySelect", "wait 2");
        string[] days = { "일요일", "월요일", "화요일", "수요일", "목요일", "금요일", "토요일" };
        // DayOfWeek counts from Sunday as 0, so the array starts with Sunday. The expected title
        // follows the machine's clock at run time.
        Assert.Equal(days[(int)DateTime.Now.DayOfWeek] + " 던전", Play.Label("DayTitleLB"));
        play.Run("tap ClickDayLevelBtn HardTitle", "wait 3");
        Assert.Equal("101_ItemSelect", play.Scene);
        // The DayLevel constants are compared with the stored level cast to int.
        Assert.Equal(GMNewDailySelect.DayLevel.HARD, (int)GMNewDailySelect._psiDayLevel);
        play.Run("tap ClickBackBtn", "wait 2");
        Assert.Equal("300_DailySelect", play.Scene);
        play.Run("tap ClickDayLevelBtn EasyTitle", "wait 3");
        Assert.Equal(GMNewDailySelect.DayLevel.EASY, (int)GMNewDailySelect._psiDayLevel);
        Loads(play, play.Run("tap ClickPlay", "wait 2"), "302_DailyStage");
    }

    [Fact]
    public void LoadoutBuysBuffsPicksItemsAndPlays()
    {
        using var play = Start(UserWith(5000, 10));
        play.Run("tap GotoStageMainMap", "wait 2", "touch Archer", "wait 3", "tap 01_04 OnClick", "wait 3");
        Assert.Equal("5,000", Play.Label("GoldLB"));
        // Buffs 1 and 2 together take 4,000: 5,000 becomes 1,000. Buff 4 then cannot be paid, so
        // its description shows the shortage and it stays unselected.
        play.Run("tap AItemClick AItem_01", "tap AItemClick AItem_02");
        Assert.Equal("1,000", Play.Label("GoldLB"));
        play.Run("tap AItemClick AItem_04");
        Assert.Equal("골드가 부족합니다", Play.Label("AItemDescLB"));
        Assert.False(Play.Shown("AitemSelectImg[3]"));
        // Dropping buff 2 and taking buff 4 leaves gold at 1,000, so buff 2's refund covers buff
        // 4's price exactly.
        play.Run("tap AItemClick AItem_02", "tap AItemClick AItem_04");
        Assert.Equal("1,000", Play.Label("GoldLB"));
        Assert.True(Play.Shown("AitemSelectImg[3]"));

        play.Run("tap ItemWindowOpen BItems[0]", "wait 2");
        // Item000 has 7. Five go into the first slot, and the next window shows the 2 left.
        Assert.Equal("x7", Text("Item000", "CntLB"));
        play.Run("tap Item000 OnClick", "tap ItemWindowOpen BItems[1]", "wait 2");
        Assert.Equal("5", Play.Label("BItemSelectCntLB[0]"));
        Assert.Equal("x2", Text("Item000", "CntLB"));   // 7 less the 5 in the first slot
        play.Run("tap Item002 OnClick", "tap ItemWindowOpen BItems[2]", "wait 2");
        Assert.Null(Play.Object("Item002"));   // its only one is taken
        // After slot 0 is cleared its placeholder text shows, and only the second slot holds an
        // item, id 3.
        play.Run("tap ItemSelectWindowsClose", "tap ItemSelectDel BItemSelectDelBtn[0]");
        Assert.False(Play.Shown("ItemSelectWindow"));
        Assert.True(Play.Shown("BItemSelectTxts[0]"));
        Assert.Equal(new[] { 0, 3, 0, 0 }, Array.ConvertAll(GMNewItemSelect._newSelectedItemIDs, i => (int)i));

        play.Run("tap ClickGameRepeatBtn");
        Assert.True(Play.Shown("GameRepeatOn"));
        play.Run("tap ClickGameRepeatBtn");
        Assert.True(Play.Shown("GameRepeatOff"));
        Loads(play, play.Run("tap ClickPlay", "wait 2"), "202_Stage");
    }

    // Buffs kept from the last play are bought again on entry; the first one that the gold can't pay drops the rest.
    [Fact]
    public void KeptBuffsThatTheGoldCannotPayAreDropped()
    {
        // Gold 1,000 with buffs 1 and 2 kept. Gold stays at 1,000 and neither buff reaches the
        // fight, so the first failed purchase stops the rest.
        using var play = Start(UserWith(1000, 10));
        GMNewItemSelect._isClickAItem01 = GMNewItemSelect._isClickAItem02 = true;
        play.Run("tap GotoStageMainMap", "wait 2", "touch Archer", "wait 3", "tap 01_04 OnClick", "wait 3");
        Assert.Equal("골드가 부족합니다", Play.Label("AItemDescLB"));
        Assert.Equal("1,000", Play.Label("GoldLB"));
        Loads(play, play.Run("tap ClickPlay", "wait 3"), "202_Stage");
        Assert.False(Play.Shown("Aitems[0]") || Play.Shown("Aitems[1]"));
    }

    [Fact]
    public void TowerRanksChargesSlotsAndStartsAsSet()
    {
        using var play = Start();
        play.Run("tap GotoUnLimit", "wait 3");
        Assert.Equal("검은바람", Text("Rank000", "NameLB"));
        Assert.Equal("28800", Text("Rank004", "ScoreLB"));
        Assert.Equal("12", Play.Label("MyRankNumLB"));
        Assert.True(Play.Shown("GameStartBtn"));
        // ChallengeDP is switched on in settings, and back returns to the tower scene the player
        // came from, not home.
        play.Run("tap GotoSetting", "wait 3", "tap ClickChallengeDPBtn OnBtn", "tap ClickGameManagerSaveBtn", "tap ClickBackBtn", "wait 3");
        Assert.Equal("401_UnLimitStageRank", play.Scene);

        // Fees traced from 100,000: the first slot is free; opening slot 2 charges 10,000, giving
        // 90,000; closing it unused refunds the fee. Filling it keeps the charge, and deleting it
        // returns the gold to 100,000.
        play.Run("tap ItemWindowOpen BItems[0]", "wait 2", "tap Item000 OnClick");
        Assert.Equal("100,000", Play.Label("GoldLB"));   // the first slot is free
        play.Run("tap ItemWindowOpen BItems[1]", "wait 2");
        Assert.Equal("90,000", Play.Label("GoldLB"));
        play.Run("tap UserItemSelectWindowsClose");
        Assert.Equal("100,000", Play.Label("GoldLB"));   // closed unused: given back
        play.Run("tap ItemWindowOpen BItems[1]", "wait 2", "tap Item001 OnClick", "tap ItemWindowOpen BItems[1]", "wait 2", "tap UserItemSelectWindowsClose");
        Assert.Equal("90,000", Play.Label("GoldLB"));   // a slot holding an item takes no new fee and gives none back
        play.Run("tap ItemSelectDel BItemSelectDelBtn[2]");
        Assert.Equal("90,000", Play.Label("GoldLB"));   // an empty slot was never paid for
        play.Run("tap ItemSelectDel BItemSelectDelBtn[1]");
        Assert.Equal("100,000", Play.Label("GoldLB"));

        // Level 20 adds 20,000 on top of the 5,000 entry fee, so 100,000 falls to 75,000 at start.
        play.Run("tap ClickPlay", "tap HowLevelSelect_Click Level_20");
        Assert.True(Play.Shown("SelectBtn[2]"));
        string printed = play.Run("tap ClickLevelSelectAndGameStart");
        Assert.Equal("75,000", Play.Label("GoldLB"));   // entry 5,000 and level 20,000
        // The load note may be printed by the start tap or during the wait, so both outputs are
        // searched.
        Loads(play, printed + play.Run("wait 2"), "402_UnLimitStage_Raw");
    }

    [Fact]
    public void DuelFindsAnOpponentGivesUpAndStarts()
    {
        using var play = Start();
        play.Run("tap GotoBattleRank", "wait 3");
        Assert.Equal("초록화살", Text("Rank001", "NameLB"));
        Assert.Equal("1200", Play.Label("MyScoreLB"));
        // The entry count is coloured with NGUI markup; green here, and red once all 5 are used in
        // the refusal test.
        Assert.Equal("[00ff00]2[-] / 5", Play.Label("MyBattleEnterNumLB"));
        play.Run("tap ClickBattleCharSelect", "wait 3");
        Assert.True(Play.Shown("BattleCharSelectPanel"));
        Assert.True(Play.Shown("MyPlayerImgs[0]"));
        Assert.True(Play.Shown("BattlePlayerImgs[12]"));   // kind 2, weapon 3
        Assert.Equal("불꽃마녀", Play.Label("BattleNameLB"));
        Assert.Equal("[77C7FF]1,200[-] ([FF0000]-300[-])", Play.Label("MyHpLB"));
        Assert.Equal("19", Play.Label("ActionLB"));
        // Escape alone must not close the opponent panel; the close button does, leaving the lobby
        // scene in place.
        play.Run("key escape", "tap ClickBattleCharSelectClose", "wait 3");
        Assert.Equal("500_BattleRank", play.Scene);
        Assert.False(Play.Shown("BattleCharSelectPanel"));
        play.Run("tap ClickBattleCharSelect", "wait 3");
        Loads(play, play.Run("tap ClickBattleStartBtn", "wait 2"), "502_BattleStage");
    }

    [Fact]
    public void DuelRefusedAfterTheDaysEntries()
    {
        // With battle_count at the cap of 5, opening the opponent panel is refused with a message
        // and the panel stays hidden.
        using var play = Start(new() { ["WFAN_UserBattleCountInfo_S"] = "{\"UserInfo\":[{\"battle_count\":5}]}" });
        play.Run("tap GotoBattleRank", "wait 3");
        Assert.Equal("[ff0000]5[-] / 5", Play.Label("MyBattleEnterNumLB"));
        play.Run("tap ClickBattleCharSelect", "wait 3");
        Assert.Equal("일일 결투 입장 횟수가 초과되었습니다\n내일 다시 도전하세요", Play.Label("MessageLB"));
        Assert.False(Play.Shown("BattleCharSelectPanel"));
    }
}
