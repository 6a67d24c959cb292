/*
 * Drives the game through Play into the book's skill preview and the story prologue, checking the
 * animator state, live bullet and hit-effect clones, UI visibility and the active scene after each
 * scripted tap, key or wait. The static helpers read live state: State maps the player's layer-0
 * animator state to one of eight "Player_" names, Count and Hit count active clones by name, and
 * LastShot takes the newest fire time of the plain bullets. Each test opens its own Play in a
 * using block, and the helpers are only called after Home, since the objects they look up exist
 * only while the game runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The book's skill preview (24_NewBookSkill) and the story prologue (102_StoryStage01_01).
public class BookSkillTests
{
    /// <summary>
    /// Returns null when the layer-0 state is none of the eight names, so Assert.Equal against a
    /// name fails rather than matching; the player is looked up again for each candidate name.
    /// </summary>
    static string State() =>
        new[] { "Idle", "Run", "Jump", "N_ATK", "S1_ATK", "S2_ATK", "S3_ATK", "S4_ATK" }.Select(s => "Player_" + s)
            .FirstOrDefault(s => Player().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(s));

    /// <summary>
    /// Looked up by tag on every call, so after a scene load it finds whatever object now carries
    /// the tag; callers then throw if none does.
    /// </summary>
    static GameObject Player() => GameObject.FindGameObjectWithTag("Player");

    /// <summary>
    /// Only objects active in the hierarchy with the exact name count, so disabled clones are
    /// ignored; null entries are skipped.
    /// </summary>
    static int Count(string name) => Engine.Objects.Count(o => o != null && o.activeInHierarchy && o.name == name);

    /// <summary>
    /// Any live clone of effectList[3] counts as a hit. The tests wait two seconds or more between
    /// attacks, so an earlier effect is gone before the next check.
    /// </summary>
    static bool Hit() => Count("effectList[3](Clone)") > 0;

    [Fact]
    public void SkillPreviewPlaysEachAttackAtTheTrainingEnemy()
    {
        using var play = new Play();
        play.Home();
        // Book, its first item, then the skill preview for that item.
        play.Run("tap GotoBook", "wait 5", "tap Item000 OnClick", "wait 3", "tap GotoSelectedPlayerSkill", "wait 3");
        Assert.Equal("24_NewBookSkill", play.Scene);

        // After 0.1 s the normal attack's animation is running; one second later exactly one plain
        // bullet and a hit effect exist, and the animator is back at idle.
        play.Run("tap NormalAttack", "wait 0.1");
        Assert.Equal("Player_N_ATK", State());
        play.Run("wait 1");
        Assert.True(Count("PlayerBullet(Clone)") == 1 && Hit());
        Assert.Equal("Player_Idle", State());

        // The protect skill plays the jump animation, lifts the player above y 2 and shows the
        // Attack5Blind overlay; one second later the player is back on the ground.
        play.Run("wait 2", "tap ProtectSkill", "wait 0.3");
        Assert.Equal("Player_Jump", State());
        Assert.True(Player().transform.position.y > 2 && Shown("Attack5Blind"));
        play.Run("wait 1");
        Assert.True(Player().transform.position.y < 0.01f);

        // Each skill i is tapped two seconds after the last one. Its animation and overlay show at
        // once, but the hit effect is still absent at 0.1 s and present at 1.2 s. For i = 3 this
        // expects Player_S3_ATK, Attack3Blind and PlayerBullet3(Clone).
        for (int i = 1; i <= 4; i++)
        {
            play.Run("wait 2", "tap AttackSkill_0" + i, "wait 0.1");
            Assert.Equal("Player_S" + i + "_ATK", State());
            Assert.True(Shown("Attack" + i + "Blind"));
            Assert.False(Hit());
            play.Run("wait 1.1");
            Assert.True(Count("PlayerBullet" + i + "(Clone)") > 0 && Hit(), "skill " + i);
        }

        // Held: the button repeats the attack through the combo window; released, it stops.
        play.Run("wait 4", "tap AttackBtn OnPress true", "wait 2");
        // Two seconds held must yield at least four plain bullets, on average one every half
        // second or faster.
        Assert.True(Count("PlayerBullet(Clone)") >= 4 && Hit());
        play.Run("tap AttackBtn OnPress false", "wait 0.6");
        // Sampled 0.6 s after release; if no newer fireTime appears over the next second, the
        // release stopped the repeats.
        float last = LastShot();
        play.Run("wait 1");
        Assert.Equal(last, LastShot());
        Assert.Equal("Player_Idle", State());

        // While the attack button is hidden and back, no attack fires without a press.
        Play.Object("NormalAttackBtn").SetActive(false);
        play.Run("wait 0.5");
        Play.Object("NormalAttackBtn").SetActive(true);
        play.Run("wait 0.5");
        Assert.Equal("Player_Idle", State());
        Assert.Equal(last, LastShot());

        // let go of the key, the player slides a little on before stopping
        play.Run("key right", "wait 0.3", "key none");
        float released = Player().transform.position.x;
        play.Run("wait 0.5");
        // The player moves on by 0.5 to 1.5 units during the half second after the key is let go.
        Assert.InRange(Player().transform.position.x - released, 0.5f, 1.5f);

        // The back button leaves the preview for the book scene.
        play.Run("tap ClickBackBtn", "wait 4");
        Assert.Equal("20_NewBook", play.Scene);
    }

    // The book hands the chosen weapon (the mage's third) on to the preview, which fires that weapon's skill.
    [Fact]
    public void SkillPreviewPutsUpTheWeaponHandedOn()
    {
        // Play writes this JSON over the WFAN_WeaponInfo reply before the game starts, giving
        // char_id 2 and weapon_id 3.
        using var play = new Play(new Dictionary<string, string> { ["WFAN_WeaponInfo"] =
            "{\"UserInfo\": [{\"char_id\": 2, \"weapon_id\": 3, \"weapon_canlevel\": 1, \"weapon_name\": \"지팡이\"}]}" });
        play.Home();
        play.Run("tap GotoBook", "wait 5", "tap Item000 OnClick", "wait 3", "tap GotoSelectedPlayerSkill", "wait 3");
        // The prefab name pairs the reply's char_id 2 with its weapon_id 3.
        Assert.Equal("Player02_03(Clone)", Player().name);
        Assert.NotNull(Player().GetComponent<NewPlayerSkill_02_03_Book>());

        // Its second skill puts strikes 4, 8 and 12 ahead, half a second apart (the archer's first weapon fires one
        // shot); the second stands over the training enemy and hits it.
        play.Run("tap AttackSkill_02", "wait 1.2");
        // Sampled once, 1.2 s after the tap: exactly two strike clones are live, and one of them
        // has hit.
        Assert.True(Count("PlayerStrike2(Clone)") == 2 && Hit());
    }

    /// <summary>
    /// Unlike Count, this takes every bullet of that name, active or not. Max over an empty float
    /// sequence throws, so it needs at least one bullet fired.
    /// </summary>
    static float LastShot() => Engine.Objects.Where(o => o != null && o.name == "PlayerBullet(Clone)")
        .Max(o => o.GetComponent<NewFireBullet_Book>().fireTime);

    /// <summary>
    /// Returns false for a missing object instead of throwing, as Play.Shown would.
    /// </summary>
    static bool Shown(string name) => Play.Object(name) != null && Play.Shown(name);

    [Fact]
    public void PrologueTurnsPagesThenClaimsTheReward()
    {
        using var play = new Play();
        play.Home();
        // Story select, then the first stage of chapter one, which opens the prologue book.
        play.Run("tap GotoStoryStageSelect", "wait 5", "tap 01_01 OnClick", "wait 3");
        Assert.Equal("102_StoryStage01_01", play.Scene);
        // ResultsImg_S is checked with activeSelf, so it only needs to be switched on itself, not
        // visible through its parents.
        Assert.True(Play.Shown("BookImgs[0]") && Play.Object("ResultsImg_S").activeSelf && Play.Label("ResultsLB") == "2");

        // Each page has its own arrow: arrow 0 turns page 0 to 1 and arrow 1 turns page 1 to 2.
        // Left arrow 1 turns page 2 back to 1.
        play.Run("tap RightBtnClick RightArrowBtns[0]", "tap RightBtnClick RightArrowBtns[1]", "wait 1");
        Assert.True(Play.Shown("BookImgs[2]") && !Play.Shown("BookImgs[1]"));
        play.Run("tap LeftBtnClick LeftArrowBtns[1]", "wait 1");
        Assert.True(Play.Shown("BookImgs[1]") && !Play.Shown("BookImgs[2]"));

        play.Run("tap RightBtnClick RightArrowBtns[1]", "tap RightBtnClick RightArrowBtns[2]", "wait 1");
        // Turning to page 3 alone doesn't finish the prologue.
        Assert.False(Play.Shown("StageResultPanel_Success"));
        // Arrow 3, on the last page, brings up the success panel with the first background and not
        // the second.
        play.Run("tap RightBtnClick RightArrowBtns[3]", "wait 3");
        Assert.True(Play.Shown("StageResultPanel_Success") && Play.Shown("StageResultBG") && !Play.Shown("StageResultBG2"));
        Assert.StartsWith("프롤로그\n\n스토리를 완료했습니다", Play.Label("Success_StoryResultLB"));

        // StoryMainGo returns to the story stage select.
        play.Run("tap StoryMainGo", "wait 5");
        Assert.Equal("100_StoryStageSelect", play.Scene);
    }
}
