using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The story, daily, challenge tower and duel fights, each from the start to its result and its buttons,
// and the duel's critical and combo rules.
public class ModesTests
{
    // The game started afresh (the loadout's buffs that a phone keeps in memory unset) and taken to the home screen.
    static Play Home(Dictionary<string, string> replies = null)
    {
        GMNewItemSelect._isClickAItem01 = GMNewItemSelect._isClickAItem02 = GMNewItemSelect._isClickAItem03 = GMNewItemSelect._isClickAItem04 = false;
        NewSaveData._psiChallengeDP = 0;
        var play = new Play(replies);
        play.Home();
        Assert.Equal("01_NewHomeScene", play.Scene);
        return play;
    }

    // Runs game time until one of the panels shows (at most the given seconds); returns the one shown.
    static string Until(Play play, int seconds, params string[] panels)
    {
        for (int t = 0; t < seconds && !panels.Any(Play.Shown); t += 2) play.Run("wait 2");
        return panels.FirstOrDefault(Play.Shown);
    }

    // What the game sent to an endpoint, one form a call.
    static string[] Sent(string endpoint) => GameServer.Requests.Where(r => r.StartsWith(endpoint + "?")).ToArray();

    static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    // The live monsters' third attack, by name: the server's monster_atk3 of their rows.
    static string ThirdAttacks => string.Join(" ", GameObject.FindGameObjectsWithTag("Enemy")
        .Select(o => o.name + "=" + o.GetComponent<NewEnemyMain>().enemyAttackNum3).Distinct().OrderBy(n => n));

    static NewStageGM Stage => GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();

    // A person at the keys: walks toward the nearest monster and, once near, faces it and presses the skill whose
    // button is not blinded (else the normal attack), until a panel shows.
    static string FightByHand(Play play, int seconds, params string[] panels)
    {
        for (int t = 0; t < seconds && !panels.Any(Play.Shown); t++)
        {
            GameObject enemy = GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.GetComponent<NewEnemyController>().hp > 0)
                .OrderBy(e => Mathf.Abs(e.transform.position.x - Player.transform.position.x)).FirstOrDefault();
            if (enemy == null) { play.Run("key right", "wait 1"); continue; }
            float dx = enemy.transform.position.x - Player.transform.position.x;
            play.Run(dx > 0 ? "key right" : "key left", Mathf.Abs(dx) > 8 ? "wait 1" : "wait 0.1", "key none");
            if (Mathf.Abs(dx) > 8) continue;
            int skill = new[] { 3, 2, 4, 1 }.FirstOrDefault(i => !Play.Shown("Attack" + i + "Blind"));
            play.Run(skill > 0 ? "tap AttackSkill_0" + skill : "tap NormalAttack", "wait 1");
        }
        play.Run("key none");
        return panels.FirstOrDefault(Play.Shown);
    }

    [Fact]
    public void StoryChapterIsFoughtToItsBossAndRewardedOnItsFirstClear()
    {
        using var play = Home();
        play.Run("tap GotoStoryStageSelect", "wait 3", "tap 01_03 OnClick", "wait 3", "tap ClickPlay", "wait 3");
        Assert.Equal("102_StoryStage01_03", play.Scene);
        Assert.Equal(new[] { "Enemy_E32", "Enemy_C", "Enemy_Boss_01" }, Play.Object("EnemyObjs[0]").GetComponentsInChildren<NewEnemyController>().Select(e => e.name));
        Assert.Equal("Enemy_Boss_01=120 Enemy_C=60 Enemy_E32=70", ThirdAttacks);

        Assert.Equal("StageResultPanel_Success", FightByHand(play, 400, "StageResultPanel_Success", "StageResultPanel_Fail"));
        Assert.True(NewStageGM._isBossDead);
        // the first clear: StoryStageReward_UI says "y", the reward's background shows with the chapter's reward
        Assert.True(Play.Shown("StageResultBG") && !Play.Shown("StageResultBG2"));
        Assert.Equal("S_Gold", Play.Object("ResultsImg_S").GetComponent<UISprite>().spriteName);
        Assert.Equal("2", Play.Label("ResultsLB"));
        Assert.Contains("스토리를 완료했습니다", Play.Label("Success_StoryResultLB"));
        Assert.Contains("story_id=3", Assert.Single(Sent("WFAN_StoryStageReward_UI")));

        play.Run("tap ClickStoryMain", "wait 3");
        Assert.Equal("100_StoryStageSelect", play.Scene);
    }

    [Fact]
    public void DailyDungeonPaysTheDayOnAWinAndFailsOnALoss()
    {
        using var play = Home();
        play.Run("tap GotoDailySelect", "wait 2", "tap ClickDayLevelBtn EasyTitle", "wait 3", "tap AItemClick AItem_04", "tap ClickPlay", "wait 3");
        Assert.Equal("302_DailyStage", play.Scene);
        Assert.EndsWith("쉬움 단계", Play.Label("UnLimitLevelLB"));
        Assert.Equal("Enemy_Boss_01=130 Enemy_C=70 Enemy_E32=80", ThirdAttacks);
        Assert.Equal("DayResultPanel_Success", Until(play, 400, "DayResultPanel_Success", "DayResultPanel_Fail"));
        Assert.Equal("I_010", Play.Object("DayResultsImg_I").GetComponent<UISprite>().spriteName);
        Assert.Equal("3", Play.Label("DayResultsLB"));
        Assert.Contains("day_level=1", Assert.Single(Sent("WFAN_DayReward_I")));

        // replay without the auto buff: the player stands still and the monsters win
        play.Run("tap ClickRePlay", "wait 3");
        Assert.Equal("101_ItemSelect", play.Scene);
        play.Run("tap AItemClick AItem_04", "tap ClickPlay", "wait 3");
        Assert.Equal("DayResultPanel_Fail", Until(play, 400, "DayResultPanel_Success", "DayResultPanel_Fail"));
        Assert.Equal("0 / 1100", Play.Label("PlayerHPLB"));
        Assert.Single(Sent("WFAN_DayReward_I"));
        play.Run("tap ClickStoryMain", "wait 3");
        Assert.Equal("300_DailySelect", play.Scene);
    }

    [Fact]
    public void TowerLevelsFollowUntilDeathThenSavesTheScoreAndRanks()
    {
        using var play = Home();
        play.Run("tap GotoUnLimit", "wait 3", "tap ClickPlay", "tap HowLevelSelect_Click Level_1", "tap ClickLevelSelectAndGameStart", "wait 3");
        Assert.Equal("402_UnLimitStage", play.Scene);
        Assert.True(Play.Shown("UnLimitCharImg[0]") && Play.Shown("UnLimit_Map[0]"));
        Assert.Equal("Enemy_C=60 Enemy_E32=70", ThirdAttacks);
        // each level's monsters come from the pool, by name; the score is the tower's gold: 100 at level 1
        int level = 1, score = 100;
        while (!Play.Shown("UnLimitResultPanel") && Time.time < 900)
        {
            play.Run("wait 5");
            int now = int.Parse(Play.Label("UnLimitLevelLB").Split(' ')[2]);
            Assert.InRange(now, level, level + 1);
            int gold = int.Parse("0" + Play.Label("GoldLB").Replace(",", ""));
            Assert.True(gold >= score);
            if (now == 11) Assert.True(Play.Shown("UnLimit_Map[3]") && !Play.Shown("UnLimit_Map[0]"));
            (level, score) = (now, gold);
        }
        Assert.True(level > 2, "levels followed: " + level);
        Assert.True(Play.Shown("UnLimitResultPanel"));
        Assert.Equal("0 / 1100", Play.Label("PlayerHPLB"));
        Assert.Equal(Play.Label("GoldLB"), Play.Label("PresentScoreLB"));
        Assert.Equal(level + "/100", Play.Label("PresentLevelLB"));
        Assert.Equal("4,800", Play.Label("BestScoreLB"));
        Assert.Contains("action_value=3", Assert.Single(Sent("WFAN_UserUnLimitActionDown_U")));
        string saved = Assert.Single(Sent("WFAN_UserUnLimitPlaySave_UIS"));
        Assert.Contains("unlimit_level_id=" + level + "&score=" + Play.Label("GoldLB").Replace(",", ""), saved);
        Assert.Contains("unlimit_id=57", Assert.Single(Sent("WFAN_UserResultUnLimitRanking_S")));
        var rows = Play.Object("ResultUnLimitRankGrid").GetComponentsInChildren<NewResultUnLimitRankUnit>();
        Assert.Equal(4, rows.Length);
        Assert.Equal("player", rows[2].transform.Find("NameLB").GetComponent<UILabel>().text);

        play.Run("tap ClickRePlay", "wait 3");
        Assert.Equal("401_UnLimitStageRank", play.Scene);
    }

    // A start whose gold the server didn't take gives the gold back, so starting again is charged once.
    [Fact]
    public void TowerStartThatTheServerFailsIsNotChargedTwice()
    {
        using var play = Home(new() { ["WFAN_MyGoldSave_U"] = null });
        play.Run("tap GotoUnLimit", "wait 3", "tap ClickPlay", "tap HowLevelSelect_Click Level_1", "tap ClickLevelSelectAndGameStart", "wait 3");
        Assert.Equal("100,000", Play.Label("GoldLB"));
        play.Run("tap MessageBoxClose", "tap ClickLevelSelectAndGameStart", "wait 3");
        Assert.Equal("401_UnLimitStageRank", play.Scene);
        Assert.Equal(new[] { "5000", "5000" }, Sent("WFAN_MyGoldSave_U").Select(r => r.Split("minus_gold=")[1]));
    }

    // From the start to the duel: the lobby finds the opponent, start loads the duel's scene.
    static void ToDuel(Play play)
    {
        play.Run("tap GotoBattleRank", "wait 3", "tap ClickBattleCharSelect", "wait 3", "tap ClickBattleStartBtn", "wait 3");
        Assert.Equal("502_BattleStage", play.Scene);
    }

    [Fact]
    public void DuelFightsTheOpponentAndItsPetToAResultAndGoesBack()
    {
        using var play = Home();
        ToDuel(play);
        // the lobby's opponent (mage, weapon 3) with its walking pet, facing the player; each fights by its own AI
        var opponent = NewPlayerBattleController.GetController();
        Assert.Equal("Player02_03(Clone)", opponent.name);
        Assert.NotNull(opponent.GetComponent<NewPlayerBattleMain_02_01>());
        Assert.Equal("Pet_02", NewPetBattleController.GetPetBattleController().name);
        Assert.NotNull(NewPetBattleController.GetPetBattleController().GetComponent<NewPetBattleMain_Walk>());
        Assert.Equal("1100 / 1100", Play.Label("BattlePlayerHPLB"));

        Assert.Equal("BattleResultPanel", Until(play, 120, "BattleResultPanel"));
        bool won = Play.Shown("BattleReward_BG_S");
        Assert.NotEqual(won, Play.Shown("BattleReward_BG_F"));
        Assert.StartsWith("0 ", Play.Label(won ? "BattlePlayerHPLB" : "PlayerHPLB"));
        Assert.Contains("is_battle_win=" + (won ? "y" : "n") + "&id=", Assert.Single(Sent("WFAN_UserBattleReward_UIS")));
        Assert.Equal("player님께서는 4승 [ff0000]2패[-] 입니다", Play.Label("BattleResultInfoLB"));
        Assert.Equal(won ? "1,500" : "0", Play.Label("BattleGoldTakeLB"));
        Assert.Equal("9", Play.Label("BattlePlayerRankBeforeLB"));
        Assert.Equal("7", Play.Label("BattlePlayerRankAfterLB"));
        if (Play.Shown("BattleReward_Pet_W")) Assert.Equal("바람새", Play.Label("BattleRewardPetNameLB"));

        // replay searches a new opponent at once
        play.Run("tap ClickRePlay", "wait 3");
        Assert.Equal("500_BattleRank", play.Scene);
        Assert.True(Play.Shown("BattleCharSelectPanel"));
        Assert.Equal("불꽃마녀", Play.Label("BattleNameLB"));
        // closed, the panel stays closed and no further action point is spent until the player asks again
        int spent = Sent("WFAN_UserActionDown_U").Length;
        play.Run("tap ClickBattleCharSelectClose", "wait 3");
        Assert.False(Play.Shown("BattleCharSelectPanel"));
        Assert.Equal(spent, Sent("WFAN_UserActionDown_U").Length);
        play.Run("tap ClickBattleCharSelect", "wait 3");
        // a duel left to the opponent (auto play off, the player idle) is lost; back goes to the lobby
        play.Run("tap ClickBattleStartBtn", "wait 6", "tap ClickAutoAttackBtn");
        Assert.Equal("BattleResultPanel", Until(play, 120, "BattleResultPanel"));
        Assert.True(Play.Shown("BattleReward_BG_F") && Play.Label("PlayerHPLB").StartsWith("0 "));
        Assert.Equal("0", Play.Label("BattleGoldTakeLB"));
        Assert.StartsWith("WFAN_UserBattleReward_UIS?is_battle_win=n&", Sent("WFAN_UserBattleReward_UIS")[1]);
        play.Run("tap GameBeforeBtn", "wait 3");
        Assert.Equal("500_BattleRank", play.Scene);
        Assert.False(Play.Shown("BattleCharSelectPanel"));
    }

    // The player's death hides the pets' shots (tags PetAttackWeapon, BattlePetAttackWeapon), so the player's pet
    // cannot kill the opponent afterwards and turn the loss into a win.
    [Fact]
    public void ALostDuelStaysLost()
    {
        using var play = Home();
        ToDuel(play);
        play.Run("wait 3", "tap ClickAutoAttackBtn");
        Assert.Equal("BattleResultPanel", Until(play, 120, "BattleResultPanel"));
        play.Run("wait 60");
        Assert.True(Play.Shown("BattleReward_BG_F") && !Play.Shown("BattleReward_BG_S"));
        Assert.StartsWith("WFAN_UserBattleReward_UIS?is_battle_win=n&", Assert.Single(Sent("WFAN_UserBattleReward_UIS")));
        Assert.Equal("0", Play.Label("BattleGoldTakeLB"));
    }

    // Pets with the critical traits 9..12: each adds its value and the combo's tier bonus (0, 5, 10, 15, 20 up to
    // 10, 50, 100, 200 hits and beyond); the label shows 10 more; two seconds without a hit end the combo.
    [Fact]
    public void DuelCombosRaiseTheCriticalByTierAndPet()
    {
        const string pet = "{\"UserInfo\":[{\"func_id\":9,\"func_id2\":11,\"func_id3\":2,\"func_value\":\"7\",\"func_value2\":\"4\",\"func_value3\":\"1\"}]}";
        using var play = Home(new() { ["WFAN_OnePetFuncInfo_S"] = pet });
        ToDuel(play);
        var expected = new Dictionary<int, int> { [1] = 21, [10] = 21, [11] = 31, [50] = 31, [51] = 41, [100] = 41, [101] = 51, [200] = 51, [201] = 61 };
        for (int hit = 1; hit <= 201; hit++)
        {
            Stage.BattleAddCombo();
            Stage.AddCombo();
            if (expected.TryGetValue(hit, out int fatal))
            {
                Assert.Equal($"Combo : {hit}\nFatal : {fatal}%", Play.Label("BattleComboCntLB"));
                Assert.Equal($"Combo : {hit}\nFatal : {fatal}%", Play.Label("ComboCntLB"));
            }
        }
        Assert.True(Play.Shown("BattleComboDisplay"));
        play.Run("wait 3");
        Assert.False(Play.Shown("BattleComboDisplay"));
        Assert.Equal(0, (int)NewStageGM._psiBattleCriticalValue);
        Assert.Equal(0, (int)NewStageGM._psiCriticalValue);
    }

    // A hit is critical unless a roll of 1..100 is below 91 less the combo's critical value; a critical hit deals
    // 1.5 to 2.1 times the damage (truncated), after the floor of 1. With a critical value of 90 every hit is one.
    [Fact]
    public void DuelCriticalHitsMultiplyTheDamage()
    {
        const string pet = "{\"UserInfo\":[{\"func_id\":9,\"func_id2\":0,\"func_id3\":0,\"func_value\":\"90\",\"func_value2\":\"0\",\"func_value3\":\"0\"}]}";
        using var play = Home(new() { ["WFAN_OnePetFuncInfo_S"] = pet });
        ToDuel(play);
        Stage.AddCombo();
        Stage.BattleAddCombo();
        Assert.Equal("Combo : 1\nFatal : 100%", Play.Label("ComboCntLB"));
        var opponent = NewPlayerBattleController.GetController();
        var player = Player.GetComponent<NewPlayerController>();
        foreach (int damage in new[] { 100, 100, 40, 0 })
        {
            int before = opponent.hp;
            opponent.ActionDamage(damage);
            int dealt = before - opponent.hp;
            Assert.InRange(dealt, (int)(1.5f * Math.Max(damage, 1)), (int)(2.1f * Math.Max(damage, 1)));
            Assert.Equal("-" + dealt, opponent.playerDMGText.LastText);
            before = player.hp;
            player.ActionDamage(damage);
            Assert.InRange(before - player.hp, (int)(1.5f * Math.Max(damage, 1)), (int)(2.1f * Math.Max(damage, 1)));
        }
        // every hit taken counts in the other side's combo
        Assert.Equal("Combo : 5\nFatal : 100%", Play.Label("ComboCntLB"));
        Assert.Equal("Combo : 5\nFatal : 100%", Play.Label("BattleComboCntLB"));
    }
}
