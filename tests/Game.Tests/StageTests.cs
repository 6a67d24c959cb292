/*
 * Plays the stage fight end to end through Play. Per test, it overrides server replies to set the
 * player's stats, the monster rows, the stage's reward chances or the last stage cleared, then
 * checks labels, time scale, positions and the requests the game sent. Loadout is the shared
 * entry: it builds a Play, walks to a stage's loadout, switches the auto-play buff to match the
 * request, runs extra taps and starts the fight. The caller owns the returned Play and disposes
 * it. Fight then plays until StageResultPanel2 is active, and Sent filters GameServer.Requests by
 * endpoint so tests can count calls and read their query strings.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The stage fight (202_Stage), reached from the start: home, the map's archer region, a stage, the loadout, play.
// Default replies: the player (att_n 100 -> 120 at level 2, def 20 -> 22, hp 1000 -> 1100), the pet's traits
// (1; 9 at 5; 10 at 3), and each wave's monsters Enemy_E32 (def 20, atk1 60) and Enemy_Boss_01 (def 40, hp 800).
public class StageTests
{
    // From the start to the loadout of a stage, auto play (buff 4) bought or not as asked (the loadout shows the
    // buffs bought before), the loadout's own taps, then play.
    static Play Loadout(Dictionary<string, string> replies = null, string stage = "01_01", bool auto = false, params string[] loadout)
    {
        var play = new Play(replies);
        play.Home();
        play.Run("tap GotoStageMainMap", "wait 3", "touch Archer", "wait 3", "tap " + stage + " OnClick", "wait 3");
        // Taps only when the current state differs from the one asked for, because the loadout
        // keeps buffs bought before and a blind tap would switch a kept buff off. With auto true
        // and AitemSelectImg[3] already shown, no tap is made.
        if (Play.Shown("AitemSelectImg[3]") != auto) play.Run("tap AItemClick AItem_04");
        play.Run(loadout);
        play.Run("tap ClickPlay");
        // Polls in 0.02 s steps, at most 100 of them (2 s of game time), stopping as soon as the
        // scene switches.
        for (int i = 0; i < 100 && play.Scene != "202_Stage"; i++) play.Run("wait 0.02");
        Assert.Equal("202_Stage", play.Scene);
        return play;
    }

    /// <summary>
    /// The null-conditional and == true count a missing panel as not over instead of throwing.
    /// </summary>
    static bool Over => Play.Object("StageResultPanel2")?.activeInHierarchy == true;

    // Fights by hand (skills, normal attacks, a step right now and then) or, with auto play, waits, until the result.
    static void Fight(Play play, bool byHand = true)
    {
        // Over is only checked between rounds, so a result can come mid-round. By hand a round
        // runs 3.4 s of skills plus 12 × 0.3 = 3.6 s of normal attacks, and 0.3 s more on odd
        // rounds, so the cap is about 286 s; with auto play it is 40 × 3 = 120 s.
        for (int round = 0; round < 40 && !Over; round++)
        {
            if (!byHand) { play.Run("wait 3"); continue; }
            // Skills 3, 2, 4, 1 in turn, each given time for its animation before the next.
            play.Run("tap AttackSkill_03", "wait 0.9", "tap AttackSkill_02", "wait 0.7", "tap AttackSkill_04", "wait 1.1", "tap AttackSkill_01", "wait 0.7");
            for (int i = 0; i < 12; i++) play.Run("tap NormalAttack", "wait 0.3");
            // Every second round steps right so the player follows the monsters along the stage.
            if (round % 2 == 1) play.Run("key right", "wait 0.3", "key none");
        }
        Assert.True(Over);
    }

    /// <summary>
    /// The trailing "?" stops an endpoint from matching a longer one that shares its prefix, as
    /// WFAN_MyGoldSave_U would WFAN_MyGoldSave2_U.
    /// </summary>
    static string[] Sent(string endpoint) => GameServer.Requests.Where(r => r.StartsWith(endpoint + "?")).ToArray();
    static int Hp(GameObject enemy) => enemy.GetComponent<NewEnemyController>().hp;
    static GameObject[] Enemies => Engine.Objects.Where(o => o.tag == "Enemy" && o.activeInHierarchy).ToArray();

    [Fact]
    public void StageIsWonThroughItsSectionsToTheRewards()
    {
        using var play = Loadout();
        // the scene's story lines (its data is not in the files): each waits for the skip button
        Play.Object("NewStageGM").GetComponent<NewStageTalkData>().storyTalk = new[] { "하나", "둘" };
        play.Run("wait 1");
        Assert.True(Play.Shown("StoryFirstDisplay"));
        Assert.Equal("하나", Play.Label("StoryFirstDisplayLB"));
        // Time is stopped while a story line is shown.
        Assert.Equal(0f, Time.timeScale);
        play.Run("tap StoryDisplaySkip", "wait 0.5");
        Assert.Equal("둘", Play.Label("StoryFirstDisplayLB"));
        play.Run("tap StoryDisplaySkip", "wait 3");
        Assert.False(Play.Shown("StoryFirstDisplay"));
        Assert.NotNull(Play.Object("Player01_01(Clone)"));
        Assert.NotNull(Play.Object("P_001"));
        // Sorted by name so the check doesn't depend on spawn order.
        Assert.Equal(new[] { "Enemy_Boss_01", "Enemy_E32" }, Enemies.Select(e => e.name).OrderBy(n => n));
        // In name order: the boss's monster_atk3 is 150 and Enemy_E32's is 80.
        Assert.Equal(new[] { 150, 80 }, Enemies.OrderBy(e => e.name).Select(e => e.GetComponent<NewEnemyMain>().enemyAttackNum3));   // monster_atk3
        Assert.Equal("1100 / 1100", Play.Label("PlayerHPLB"));
        Assert.Equal("500", Play.Label("StageRewardCnt[0]"));
        // let go of the key, the player slides a little on before stopping
        play.Run("key right", "wait 0.3", "key none");
        float released = Play.Object("Player01_01(Clone)").transform.position.x;
        play.Run("wait 0.5");
        Assert.InRange(Play.Object("Player01_01(Clone)").transform.position.x - released, 0.5f, 1.5f);
        Fight(play);
        // every kill pays its monster's gold and exp (50 and 20, the boss 300 and 100): a boss in each of five waves,
        // the sixth falling to the boss-death sweep
        var kills = Sent("WFAN_UserExpInc_US");
        // Kills are told apart by exp_inc. The trailing "&" keeps exp_inc=20 from matching a
        // longer value such as 200.
        int e32 = kills.Count(r => r.Contains("exp_inc=20&")), boss = kills.Count(r => r.Contains("exp_inc=100&"));
        Assert.True(boss >= 5 && e32 >= 5 && e32 + boss == kills.Length);
        // With 5 of each, gold is 50×5 + 300×5 = 1750, shown as "1,750", and exp is 20×5 + 100×5 =
        // 600.
        Assert.Equal((50 * e32 + 300 * boss).ToString("#,###"), Play.Label("GoldTakeLB"));
        Assert.Equal((20 * e32 + 100 * boss).ToString("#,###"), Play.Label("ExpTakeLB"));
        // The 10 is the player's exp before the fight, so 5 of each would show "(610 / 1000)".
        Assert.EndsWith("(" + (10 + 20 * e32 + 100 * boss) + " / 1000)", Play.Label("PlayerExpLB"));
        Assert.Equal("2 구역 완료", Play.Label("ArearClearLB"));
        // The player ends near the stage's far end.
        Assert.True(Play.Object("Player01_01(Clone)").transform.position.x > 98);
        Assert.Empty(Enemies);
        Assert.True(Play.Shown("Reward_BG_S"));
        Assert.Equal("아마존지역 쉬움 1-1", Play.Label("GameInfoLB"));
        // Single also checks that the gold is saved exactly once.
        Assert.Contains("plus_gold=" + (50 * e32 + 300 * boss), Sent("WFAN_MyGoldSave2_U").Single());
        Assert.Contains("stage_level=1&stage_id1=1&stage_id2=1", Sent("WFAN_StageReward_UI").Single());
        // the reward pet roll: none past the C band, otherwise the server's pet for the grade
        var roll = Sent("WFAN_RewardPetInfo_S");
        // The pet panel shows exactly when a roll request was sent.
        Assert.Equal(roll.Length == 1, Play.Shown("RewardPetPanel"));
        if (roll.Length == 1)
        {
            // The $ anchors the grade to the end of the query.
            Assert.Matches("pet_level=[ABC]$", roll[0]);
            Assert.Equal("물방울", Play.Label("RewardPetNameLB"));
        }
        play.Run("tap GameMain", "wait 1");
        Assert.Equal("01_NewHomeScene", play.Scene);
    }

    [Fact]
    public void EnemiesBringThePlayerDownToTheFailPanel()
    {
        // Only 200 hp, so the first monsters can kill the player while the test just waits.
        using var play = Loadout(new() { ["WFAN_UserPlayInfo_S"] = "{\"UserInfo\":[{\"name\":\"player\",\"level_id\":2,\"exp\":10,\"next_exp\":1000,\"hp\":200,\"hp_inc\":\"0\",\"def\":20,\"def_inc\":\"0.05\",\"att_n\":100,\"att_s1_time\":3,\"att_s1\":150,\"att_s2_time\":4,\"att_s2\":200,\"att_s3_time\":5,\"att_s3\":300,\"att_s4_time\":8,\"att_s4\":500,\"att_inc\":\"0.1\"}]}" });
        // Waits up to 60 s of game time for the result.
        for (int i = 0; i < 20 && !Over; i++) play.Run("wait 3");
        Assert.Equal("0 / 200", Play.Label("PlayerHPLB"));
        Assert.True(Play.Shown("Reward_BG_F"));
        Assert.False(Play.Shown("Reward_BG_S"));
        Assert.Equal(0f, Time.timeScale);
        // A loss reports the stage as not completed once and sends no reward.
        Assert.Single(Sent("WFAN_StageNoComplete_I"));
        Assert.Empty(Sent("WFAN_StageReward_UI"));
        play.Run("tap ClickRePlay", "wait 1");
        Assert.Equal("101_ItemSelect", play.Scene);
    }

    [Fact]
    public void ARewardWithNoChanceIsNeverRolled()
    {
        // Rewards 3 and 4 have a chance of "0".
        using var play = Loadout(new() { ["WFAN_StageOneInfo_S"] = "{\"UserInfo\":[{\"stage_title\":\"아마존 1-1\",\"stage_reward_kind1\":1,\"stage_reward_kind2\":5,\"stage_reward_kind3\":6,\"stage_reward_kind4\":6,\"stage_reward_img1\":\"S_001\",\"stage_reward_img2\":\"I_003\",\"stage_reward_img3\":\"M_012\",\"stage_reward_img4\":\"M_074\",\"stage_reward_cnt1\":500,\"stage_reward_cnt2\":2,\"stage_reward_prob3\":\"0\",\"stage_reward_prob4\":\"0\"}]}" });
        play.Run("wait 1");
        // A reward with no chance shows a count of 0, and no loading panel is left up.
        Assert.Equal("0", Play.Label("StageRewardCnt[2]"));
        Assert.Equal("0", Play.Label("StageRewardCnt[3]"));
        Assert.False(Play.Shown("LoadingPanel"));
    }

    [Fact]
    public void AutoPlayFightsAloneAndRepeats()
    {
        // Auto play bought, plus the repeat button tapped in the loadout.
        using var play = Loadout(null, "01_01", true, "tap ClickGameRepeatBtn");
        play.Run("wait 3");
        // NoSelectAutoImg hidden means auto play is on.
        Assert.False(Play.Shown("NoSelectAutoImg"));
        Fight(play, byHand: false);
        Assert.Equal("2 구역 완료", Play.Label("ArearClearLB"));
        // With repeat on, the game goes back to the loadout by itself within 15 s, then starts the
        // stage again within 10 s.
        for (int i = 0; i < 15 && play.Scene != "101_ItemSelect"; i++) play.Run("wait 1");
        Assert.Equal("101_ItemSelect", play.Scene);
        for (int i = 0; i < 10 && play.Scene != "202_Stage"; i++) play.Run("wait 1");
        Assert.Equal("202_Stage", play.Scene);
        // One action-point request for each of the two starts.
        Assert.Equal(2, Sent("WFAN_UserActionDown_U").Length);
        play.Run("wait 3");
        Fight(play, byHand: false);
        // After the repeated fight, ClickStoryMain leaves to the stage select.
        play.Run("tap ClickStoryMain", "wait 1");
        Assert.Equal("201_StageSelect", play.Scene);
    }

    [Fact]
    public void PauseSpeedAndItemButtons()
    {
        // Three commands per slot i in 0..3; for i = 2 these are "tap ItemWindowOpen BItems[2]",
        // "wait 1" and "tap Item002 OnClick".
        var items = Enumerable.Range(0, 4).SelectMany(i => new[] { "tap ItemWindowOpen BItems[" + i + "]", "wait 1", "tap Item00" + i + " OnClick" }).ToArray();
        using var play = Loadout(null, "01_01", false, items);
        play.Run("wait 3");
        // The default counts of the four items picked, slot by slot.
        Assert.Equal(new[] { "5", "3", "1", "2" }, new[] { 1, 2, 3, 4 }.Select(i => Play.Label("Item" + i + "NumLB")));
        play.Run("tap ClickPauseBtn");
        Assert.True(Play.Shown("StageStateSelectPanel"));
        // The clock label stays the same while paused.
        string time = Play.Label("TimeLB");
        play.Run("wait 2");
        Assert.Equal(time, Play.Label("TimeLB"));
        play.Run("tap GameContinue");
        Assert.False(Play.Shown("StageStateSelectPanel"));
        // Continuing restores the normal speed of 1.1, not 1.
        Assert.Equal(1.1f, Time.timeScale);
        // Escape opens the pause panel, and pressed again it closes it.
        play.Run("key escape");
        Assert.True(Play.Shown("StageStateSelectPanel"));
        // The 2x button toggles between 2 and 1.1.
        play.Run("key escape", "tap ClickTimeScale2xBtn");
        Assert.Equal(2f, Time.timeScale);
        Assert.False(Play.Shown("NoSelectScaleImg"));
        play.Run("tap ClickTimeScale2xBtn");
        Assert.Equal(1.1f, Time.timeScale);
        // Walks right in half-second steps, for up to 20 s, until a monster has hurt the player.
        for (int i = 0; i < 20 && Play.Label("PlayerHPLB") == "1100 / 1100"; i++) play.Run("key right", "wait 0.5", "key none", "wait 0.5");
        Assert.NotEqual("1100 / 1100", Play.Label("PlayerHPLB"));
        play.Run("tap Item1BtnClick", "wait 0.1");
        Assert.Equal("1100 / 1100", Play.Label("PlayerHPLB"));   // a high potion: 30% of 1100 back
        // The potion's count drops from 5 to 4, and its button shows the blind.
        Assert.Equal("4", Play.Label("Item1NumLB"));
        Assert.True(Play.Shown("Item1Blind"));
        // Item 2 must lower the monsters' total hp.
        int[] before = Enemies.Select(Hp).ToArray();
        play.Run("tap Item2BtnClick", "wait 1");
        Assert.True(Enemies.Select(Hp).Sum() < before.Sum());
        play.Run("tap Item3BtnClick", "tap Item4BtnClick", "wait 0.1");
        // Item 3 had one left, so its count label is hidden after use; item 4 drops from 2 to 1.
        Assert.False(Play.Shown("Item3NumLB"));
        Assert.True(Play.Shown("Item3Blind"));
        Assert.Equal("1", Play.Label("Item4NumLB"));
        play.Run("wait 21", "tap Item3BtnClick", "wait 0.1");   // none left: nothing is used
        // After 21 s item 1's blind is gone but item 3's stays.
        Assert.False(Play.Shown("Item1Blind"));
        Assert.True(Play.Shown("Item3Blind"));
        // Exactly one use per item id, sorted so the order of use doesn't matter; the second tap
        // of item 3 sent nothing.
        Assert.Equal(new[] { "1", "2", "3", "4" }, Sent("WFAN_ItemUsed_U").Select(r => r.Split("item_id=")[1]).OrderBy(n => n));
    }

    [Fact]
    public void FirstPlayFromTheGameGuideGivesTheBPet()
    {
        // A level-1 player with no selected pet, which sends the game through the pet machine and
        // the guide.
        using var play = new Play(new()
        {
            ["WFAN_UserAllInfo_S"] = "{\"UserInfo\":[{\"name\":\"player\",\"char_id\":1,\"weapon_id\":1,\"gam\":100,\"gold\":100000,\"action\":20,\"action_plus\":0,\"fpoint\":1,\"level_id\":1,\"exp\":0,\"next_exp\":100,\"count_onics_ad_show\":0,\"count_action_ad_show\":0,\"action_plus_time\":\"2017-01-05 00:00:00\"}]}",
            ["WFAN_SelectedMyPetInfo_S"] = "{\"UserInfo\":[]}",
        });
        play.Home();
        // The pet machine's complete button leads into the game guide.
        play.Run("tap Click_PetMachineBtn", "wait 3", "tap Click_PetCompleteBtn", "wait 3");
        Assert.Equal("04_NewGameGuide", play.Scene);
        play.Run("tap ClickGameStart", "wait 3");
        Assert.Equal("202_Stage", play.Scene);
        Fight(play, byHand: false);
        Assert.EndsWith("pet_level=B", Sent("WFAN_RewardPetInfo_S").Single());
        Assert.True(Play.Shown("RewardPetPanel"));
        // Playing from the guide gives a B-grade pet roll and clears the guide's first-play flag.
        Assert.False(GMNewGameGuide._psbPlayFirst);
    }

    // dmg = atk <= def ? atk/8 : (atk-def)/2 + atk/8; the combo's Fatal is 10 + the tier's bonus for each crit pet
    // (values 5 and 3 here) added to the pet's value.
    [Fact]
    public void DamageFollowsAttackAndDefenceAndCombosRaiseFatal()
    {
        // An Enemy_E32 row with 5000 hp and every attack 60, varying only its defence.
        string row(int def) => "{\"monster_name\":\"Enemy_E32\",\"monster_hp\":5000,\"monster_gold\":1,\"monster_exp\":1,\"monster_speed\":5,\"monster_def\":" + def + ",\"monster_atk1\":60,\"monster_atk2\":60,\"monster_atk3\":60,\"monster_size\":\"1\"}";
        // Two monsters, one with def 20 and one with def 300.
        using var play = Loadout(new() { ["WFAN_StageMonsterInfo_S"] = "{\"UserInfo\":[" + row(20) + "," + row(300) + "]}" });
        play.Run("wait 3");
        for (int i = 0; i < 10 && Play.Label("PlayerHPLB") == "1100 / 1100"; i++) play.Run("wait 1");
        int lost = 1100 - int.Parse(Play.Label("PlayerHPLB").Split(' ')[0]);
        // Each hit costs 26 with integer division, so the total lost is a multiple of 26.
        Assert.True(lost > 0 && lost % 26 == 0, "lost " + lost);   // atk 60 against def 22: 19 + 7
        var seen = new HashSet<string>();
        for (int i = 0; i < 40; i++)
        {
            play.Run("tap NormalAttack", "wait 0.2");
            if (Play.Shown("ComboDisplay")) seen.Add(Play.Label("ComboCntLB").Split('\n')[1]);
        }
        // The player's att_n is 120 at level 2. Against def 20 a hit deals (120 − 20)/2 + 120/8 =
        // 65; against def 300, 120 ≤ 300 gives 120/8 = 15.
        var hurt = Enemies.Select(e => (def: e.GetComponent<NewEnemyMain>().enemyDefenseNum, lost: 5000 - Hp(e))).ToArray();
        Assert.All(hurt, h => Assert.True(h.lost > 0 && h.lost % (h.def == 20 ? 65 : 15) == 0, h.def + " lost " + h.lost));   // 50 + 15; 120/8
        Assert.Contains("Fatal : 18%", seen);   // combo 1..10: 10 + 5 + 3
        Assert.Contains("Fatal : 28%", seen);   // combo 11..50: 10 + (5+5) + (3+5)
    }

    // A boss stage (level 4) of page 4 and up rolls only grade C; it clears after its three boss sections.
    [Fact]
    public void BossStageOfALatePageRollsGradeC()
    {
        // The last stage cleared is page 4 at level 4, and stage 04_01 is played with auto play.
        using var play = Loadout(new() { ["WFAN_LastUserStageInfo_S"] = "{\"UserInfo\":[{\"stage_level\":4,\"stage_id1\":4,\"stage_id2\":1}]}" },
            "04_01", true);
        Fight(play, byHand: false);
        // The boss stage's section label and title are shown.
        Assert.Equal("보스 2 구역 완료", Play.Label("ArearClearLB"));
        Assert.Equal("아마존지역 보스 4-1", Play.Label("GameInfoLB"));
        Assert.EndsWith("pet_level=C", Sent("WFAN_RewardPetInfo_S").Single());
    }

    // The mage's skill 2 puts three strikes 4, 8 and 12 ahead and 2.8 up; each hurts the monster (size 1)
    // standing below it, and ends on its own.
    [Fact]
    public void MageStrikesHurtWhatStandsBelowThemAndEnd()
    {
        using var play = Loadout(new()
        {
            ["WFAN_UserAllInfo_S"] = "{\"UserInfo\":[{\"name\":\"player\",\"char_id\":2,\"weapon_id\":3,\"gam\":100,\"gold\":100000,\"action\":20,\"action_plus\":0,\"fpoint\":1,\"level_id\":2,\"exp\":10,\"next_exp\":100,\"count_onics_ad_show\":0,\"count_action_ad_show\":0,\"action_plus_time\":\"2017-01-05 00:00:00\"}]}",
            ["WFAN_UserCharWeaponInfo_S"] = "{\"UserInfo\":[{\"weapon_id\":3}]}",
            ["WFAN_SelectedMyPetInfo_S"] = "{\"UserInfo\":[]}",
        });
        play.Run("wait 3");
        Transform player = Play.Object("Player02_03(Clone)").transform;
        GameObject monster = Enemies.Single(e => e.name == "Enemy_E32");
        // Placed 4 times the player's x scale ahead, so with a scale of −1 the monster is 4 units
        // to the left.
        monster.transform.position = player.position + new Vector3(4 * player.localScale.x, 0, 0);
        int before = Hp(monster);
        // Within 0.3 s the strike over the monster has already hurt it.
        play.Run("tap AttackSkill_02", "wait 0.3");
        Assert.True(Hp(monster) < before);
        Assert.Contains(Engine.Objects, o => o.tag == "PlayerBullet2");
        play.Run("wait 3");
        // Three seconds later no object tagged PlayerBullet2 is left.
        Assert.DoesNotContain(Engine.Objects, o => o.tag == "PlayerBullet2");
    }
}
