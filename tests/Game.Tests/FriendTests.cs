/*
 * Drives the game from its home screen into the friends scene and the hall of fame, and checks
 * what their tabs, rows, labels and buttons show and send. Friends builds a Play, optionally with
 * endpoint replies overridden, and stops the test at once unless the friends scene loaded. At, On
 * and Text look objects up by hierarchy path. Each test holds its Play in a using, so it is
 * disposed when the test ends. Tests capture a row before tapping it, then check after the wait
 * that the reloaded list no longer holds that object.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Friends (50_NewFriend) and the hall of fame (90_NewHonor) from the start: home → GotoFriend / GotoHonor.
public class FriendTests
{
    // Requests 0, friends 3: the screen opens on the friends tab.
    const string FriendsFirst = "{\"UserInfo\":[{\"resultVal\":0,\"resultVal2\":3}]}";

    /// <summary>
    /// Any replies given here reach the Play before Home runs, so they shape the screen's first
    /// load as well as later calls. Asserting the scene inside the helper means a failed navigation
    /// reports here rather than as a missing object further down.
    /// </summary>
    static Play Friends(Dictionary<string, string> replies = null)
    {
        var play = new Play(replies);
        play.Home();
        play.Run("tap GotoFriend", "wait 3");
        Assert.Equal("50_NewFriend", play.Scene);
        return play;
    }

    /// <summary>
    /// If the path matches nothing, On and Text dereference the result without a check, so the test
    /// fails with an exception rather than an assertion message.
    /// </summary>
    static GameObject At(string path) => GameObject.Find(path);
    /// <summary>
    /// Reads the child's own active flag (activeSelf), so it tests a single part of one row,
    /// whereas whole panels are checked through Play.Shown.
    /// </summary>
    static bool On(string row, string part) => At(row).transform.Find(part).gameObject.activeSelf;
    static string Text(string path) => At(path).GetComponent<UILabel>().text;

    [Fact]
    public void EachTabListsItsRowsAndCounts()
    {
        // With the default replies the screen opens on the requests tab, and both tabs' new-item
        // marks are shown. The requests count is wrapped in a red colour tag, out of a limit of
        // 30.
        using var play = Friends();
        Assert.True(Play.Shown("TabNewImg[0]") && Play.Shown("TabNewImg[1]"));
        Assert.True(Play.Shown("TabSelect[0]") && Play.Shown("TabSelect[1]"));
        Assert.Equal("[FF0000]3[-] / 30 명", Play.Label("FriendWaitLB"));
        Assert.Equal(3, At("TabContents[0]").transform.childCount);
        Assert.Equal("Lv. 27", Text("TabContents[0]/Friend001/LevelLB"));
        Assert.Equal("파이와르", Text("TabContents[0]/Friend001/NameLB"));
        Assert.Equal("불꽃법사", Text("TabContents[1]/Friend002/NameLB"));
        Assert.Equal("Play_Char_03", At("TabContents[1]/Friend000/Img").GetComponent<UISprite>().spriteName);

        // Switching to tab 2 moves the selection mark off tab 0. The friends count then shows out
        // of a limit of 50.
        play.Run("tap TabClick Tab2", "wait 2");
        Assert.False(Play.Shown("TabSelect[0]"));
        Assert.True(Play.Shown("TabSelect[2]"));
        Assert.Equal("[FF0000]3[-] / 50 명", Play.Label("FriendLB"));
        Assert.Equal("3일 전", Text("TabContents[2]/Friend002/LoginTimeLB"));
        // Friend001 has no point button yet and shows its remaining time instead, while Friend000
        // still has its button.
        Assert.False(On("TabContents[2]/Friend001", "FPointBtn"));
        Assert.Equal("05:12:30", Text("TabContents[2]/Friend001/FPRemainTimeBG/FPointRemainTimeLB"));
        Assert.True(On("TabContents[2]/Friend000", "FPointBtn"));

        // The store's back button returns here (GMNewFriend.TopPlusBtnClick sets the store's return scene).
        play.Run("tap TopPlusBtnClick PlusBG_03", "wait 5");
        // The store is given 5 seconds to load before its back button is tapped.
        Assert.Equal("40_NewStore", play.Scene);
        play.Run("tap ClickBackBtn", "wait 3");
        Assert.Equal("50_NewFriend", play.Scene);
    }

    [Fact]
    public void RowButtonsSendTheirActionAndReloadTheirList()
    {
        // Overriding the request endpoint's reply with a string resultVal makes that text the
        // toast's label.
        using var play = Friends(new() { ["WFAN_UserFriendRequest_UIS"] = "{\"UserInfo\":[{\"resultVal\":\"수락했습니다\"}]}" });
        // Rows from two tabs are captured so that the checks below can tell which list was
        // rebuilt.
        GameObject request = At("TabContents[0]/Friend000"), recommended = At("TabContents[1]/Friend000");
        // The 0.1 second wait is short enough to catch the toast. One more second hides it, and by
        // then the request list has been rebuilt.
        play.Run("tap TabContents[0]/Friend000 OnClick", "wait 0.1");
        Assert.True(Play.Shown("ToastMessagePanel"));
        Assert.Equal("수락했습니다", Play.Label("ToastMessageLB"));
        play.Run("wait 1");
        Assert.False(Play.Shown("ToastMessagePanel"));
        Assert.True(request == null && recommended != null);
        // The rebuilt list again has three rows, because the default replies still answer the
        // reload.
        Assert.Equal(3, At("TabContents[0]").transform.childCount);

        request = At("TabContents[0]/Friend001");
        // The reject button reloads only the requests tab, so the recommended row captured earlier
        // survives.
        play.Run("tap TabContents[0]/Friend001/NewFriendRejectBtn OnClick", "wait 1");
        Assert.True(request == null && recommended != null);

        // Tapping a recommended row reloads tab 1, and its second row then carries a different
        // name.
        play.Run("tap TabContents[1]/Friend002 OnClick", "wait 1");
        Assert.True(recommended == null);
        Assert.Equal("초보궁수", Text("TabContents[1]/Friend001/NameLB"));
    }

    [Fact]
    public void FriendshipPointsToOneAndAllAndDeleteThroughTheConfirmBox()
    {
        // FriendsFirst makes the screen open on the friends tab, and the request endpoint's reply
        // supplies the toast text.
        using var play = Friends(new() { ["WFAN_UserFriendStateCount_S"] = FriendsFirst,
            ["WFAN_UserFriendRequest_UIS"] = "{\"UserInfo\":[{\"resultVal\":\"우정포인트를 보냈습니다\"}]}" });
        Assert.True(Play.Shown("TabSelect[2]"));
        Assert.Null(At("TabContents[2]/Friend001").GetComponentInChildren<NewFriendBtn>()); // no point yet: no button
        GameObject friend = At("TabContents[2]/Friend000");
        play.Run("tap TabContents[2]/Friend000/FPointBtn OnClick", "wait 0.1");
        // Exactly one request went to the endpoint, and its form ends with the tapped row's friend
        // id and kind 4.
        Assert.EndsWith("&friend_id=g1001&friend_kind=4", Assert.Single(GameServer.Requests, r => r.StartsWith("WFAN_UserFriendRequest_UIS?")));
        Assert.Equal("우정포인트를 보냈습니다", Play.Label("ToastMessageLB"));
        play.Run("wait 1");
        Assert.True(friend == null);

        // Sending to every friend shows the reply in FPointTransFNameLB. Three seconds later both
        // that label and the loading panel are hidden.
        play.Run("tap FriendsPointSave", "wait 0.5");
        Assert.True(Play.Shown("FPointTransFNameLB"));
        Assert.Equal("우정포인트를 보냈습니다", Play.Label("FPointTransFNameLB"));
        play.Run("wait 3");
        Assert.False(Play.Shown("FPointTransFNameLB") || Play.Shown("LoadingPanel"));

        friend = At("TabContents[2]/Friend001");
        // On the friends tab, reject opens a confirm box instead of sending anything, so no wait
        // is needed before checking it.
        play.Run("tap TabContents[2]/Friend001/NewFriendRejectBtn OnClick");
        Assert.True(Play.Shown("FriendDeleteMessagePanel"));
        Assert.Equal("선택한 친구를 삭제하시겠습니까?", Play.Label("FriendDeleteLB"));
        // Answering no closes the box and leaves the row in place.
        play.Run("tap ClickFriendDeleteNo", "wait 1");
        Assert.False(Play.Shown("FriendDeleteMessagePanel"));
        Assert.True(friend != null);

        // Answering yes closes the box and shows the toast. After the reload the row is gone.
        play.Run("tap TabContents[2]/Friend001/NewFriendRejectBtn OnClick", "tap ClickFriendDeleteYes", "wait 0.1");
        Assert.False(Play.Shown("FriendDeleteMessagePanel"));
        Assert.True(Play.Shown("ToastMessagePanel"));
        play.Run("wait 1");
        Assert.True(friend == null);
    }

    [Fact]
    public void SearchByNameAndAnEmptyNameReloadsTheRecommendations()
    {
        using var play = Friends();
        // A name search replaces tab 1's recommendations with the two matching rows.
        play.Run("type InputLB 용사", "tap Click_FriendSearchBtn", "wait 1");
        Assert.Equal(2, At("TabContents[1]").transform.childCount);
        Assert.Equal("용사B", Text("TabContents[1]/Friend001/NameLB"));
        Assert.Equal("Lv. 9", Text("TabContents[1]/Friend001/LevelLB"));

        // "type InputLB" with no text empties the field. Searching with an empty name reloads the
        // three recommendations instead of searching.
        play.Run("type InputLB", "tap Click_FriendSearchBtn", "wait 1");
        Assert.Equal(3, At("TabContents[1]").transform.childCount);
        Assert.Equal("기사단장", Text("TabContents[1]/Friend000/NameLB"));
    }

    [Fact]
    public void FriendsWeaponForEachCharacter()
    {
        // The friends tab must be open first, because the info button belongs to its rows.
        using var play = Friends(new() { ["WFAN_UserFriendStateCount_S"] = FriendsFirst });
        Assert.False(Play.Shown("StrongPanel"));
        play.Run("tap TabContents[2]/Friend000/NewFriendInfoBtn OnClick", "wait 1");
        Assert.True(Play.Shown("StrongPanel"));
        // The labels are compared in a fixed order, so one array comparison reports every mismatch
        // together.
        Assert.Equal(new[] { "론마스터", "바람의 활", "+4", "1,520", "1,235", "3,120", "14" },
            new[] { Play.Label("FriendNameLB"), Play.Label("WeaponNameLB"), Play.Label("HPStrongLevelLB"), Play.Label("HPLB"),
                    Play.Label("AtkLB"), Play.Label("Skill2LB"), Play.Label("WeaponNumLB") });
        Assert.Equal("W_01_03_S1", Play.Object("Skill1Img").GetComponent<UISprite>().spriteName);

        // Each character button swaps the shown weapon. The skill sprite's prefix follows the
        // character: W_01, then W_02 for the mage and W_03 for the knight.
        play.Run("tap FriendWeaponBtn MagicBtn", "wait 1");
        Assert.Equal("W_02_03_S4", Play.Object("Skill4Img").GetComponent<UISprite>().spriteName);
        play.Run("tap FriendWeaponBtn KnightBtn", "wait 1");
        Assert.Equal("W_03_03_S4", Play.Object("Skill4Img").GetComponent<UISprite>().spriteName);

        // Closing the panel only hides it, and the scene stays the friends scene.
        play.Run("tap FriendWeaponInfoClose");
        Assert.False(Play.Shown("StrongPanel"));
        Assert.Equal("50_NewFriend", play.Scene);
    }

    [Fact]
    public void HallOfFameListsItsHonoursAndGoesBack()
    {
        // The hall of fame is reached straight from home, without the Friends helper.
        using var play = new Play();
        play.Home();
        play.Run("tap GotoHonor", "wait 3");
        Assert.Equal("90_NewHonor", play.Scene);
        Assert.Equal(3, Play.Object("HonorGrid").transform.childCount);
        Assert.Equal("1기 무한모드 2위", Text("Honor_001/TitleLB"));
        Assert.Equal("87500", Text("Honor_001/ScoreLB"));
        // Each honour row shows exactly one of the two character images.
        Assert.True(On("Honor_001", "CharMImg") && !On("Honor_001", "CharAImg"));
        Assert.Equal("한스", Text("Honor_002/NameLB"));

        // Close returns to the home scene after the 3 second wait.
        play.Run("tap ClickCloseBtn", "wait 3");
        Assert.Equal("01_NewHomeScene", play.Scene);
    }
}
