/*
 * Fight rules are checked inside stage 1-1. Stage taps from home through the map, picks Archer and
 * stage 01_01, then polls in small waits until 202_Stage is loaded and an enemy is up. The tests
 * then call the enemy, its AI and the bullets directly, and check HP, gold, the combo label, AI
 * timing and bullet motion against game time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the fights' base classes carry, in stage 1-1 as the loadout starts it.
public class FightRulesTests
{
    static Play Stage()
    {
        var play = new Play();
        play.Home();
        play.Run("tap GotoStageMainMap", "wait 3", "touch Archer", "wait 3", "tap 01_01 OnClick", "wait 3");
        if (Play.Shown("AitemSelectImg[3]")) play.Run("tap AItemClick AItem_04");   // no auto play
        play.Run("tap ClickPlay");
        // The polls are bounded: up to 100 waits of 0.02 s (2 s) for the scene, then up to 50
        // waits of 0.2 s (10 s) for an enemy. If no enemy is up by then, FirstEnemy throws.
        for (int i = 0; i < 100 && play.Scene != "202_Stage"; i++) play.Run("wait 0.02");
        for (int i = 0; i < 50 && !Enemies().Any(); i++) play.Run("wait 0.2");
        return play;
    }

    /// <summary>
    /// An enemy drops out of this list as soon as its activeSts turns off, before its object is
    /// destroyed.
    /// </summary>
    static System.Collections.Generic.IEnumerable<NewEnemyController> Enemies() => Engine.Objects
        .Where(o => o.tag == "Enemy" && o.activeInHierarchy).Select(o => o.GetComponent<NewEnemyController>()).Where(c => c.activeSts);

    static NewEnemyController FirstEnemy() => Enemies().First();

    [Fact]
    public void DamageCountsTheComboAndAKillPaysAndLeavesTheWave()
    {
        using var play = Stage();
        NewEnemyController enemy = FirstEnemy();
        int hp = enemy.hp, gold = NewStageGM._goldNum;
        enemy.ActionDamage(10, false, false);
        Assert.Equal(hp - 10, (int)enemy.hp);
        Assert.True(enemy.activeSts);
        Assert.StartsWith("Combo : 1\n", Play.Label("ComboCntLB"));
        enemy.ActionDamage(enemy.hp, false, false);
        Assert.False(enemy.activeSts);
        Assert.Equal(gold + enemy._enemyGoldNum, (int)NewStageGM._goldNum);
        // The killed enemy's object is expected to be destroyed within 1.1 s.
        play.Run("wait 1.1");
        Assert.True(enemy == null);
    }

    [Fact]
    public void AnAIStateLastsItsTimeThenTheNextIsChosen()
    {
        using var play = Stage();
        NewEnemyMain ai = FirstEnemy().GetComponent<NewEnemyMain>();
        ai.cameraEnabled = true;
        ai.SetAIState(NewENEMYAISTS.WAIT, 0f);
        float length = ai.aiActionTimeLength;   // the enemy's own wait, 1 to 2 s
        Assert.InRange(length, 1f, 2f);
        // With a length of 1.5, the first wait is 1.3 s, still in WAIT. 0.4 s more makes 1.7 s,
        // past the end of the state.
        play.Run("wait " + (length - 0.2f).ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.Equal(NewENEMYAISTS.WAIT, ai.aiState);
        Assert.Equal(length, ai.aiActionTimeLength);
        play.Run("wait 0.4");
        Assert.True(ai.aiState != NewENEMYAISTS.WAIT || ai.aiActionTimeLength != length);
    }

    [Fact]
    public void ABulletFliesTheWayItsOwnerFacesAndEndsAfterItsLife()
    {
        using var play = Stage();
        // Facing left makes the player's bullet move toward lower x.
        play.Run("key left", "wait 0.2", "key none", "tap NormalAttack", "wait 0.3");
        GameObject bullet = Engine.Objects.First(o => o.GetComponent<NewFireBullet>()?.ownwer?.tag == "Player");
        float x = bullet.transform.position.x, life = bullet.GetComponent<NewFireBullet>().lifeTime;
        play.Run("wait 0.2");
        Assert.True(bullet.transform.position.x < x);
        play.Run("wait " + life.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.True(bullet == null);
    }
}
