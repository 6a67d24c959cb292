/*
 * Scripted plays check the bag, pet and book screens from end to end. Each test builds a Play,
 * sometimes with replies keyed by request name whose JSON the game acts on (a reward_gold of 3000
 * shows up as 3,000 more gold). Open walks the play from home into one screen, and Run then feeds
 * it tap, wait and key commands. The tests assert labels, sprite names, marks and panel
 * visibility. Shown and Part pick rows by name among the active objects in Engine.Objects, since
 * row names repeat across tabs. Run's returned text is checked for the messages shown during its
 * steps.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The bag (10_NewInventory), the pets (95_NewPet) and the book (20_NewBook), each reached from the home screen.
public class BagTests
{
    // From the start to the home screen, then into one of the three screens.
    static Play Open(string gotoScreen, Dictionary<string, string> replies = null)
    {
        // Replies, when given, are keyed by request name, such as WFAN_ADShowReward_US, and carry
        // the JSON body the game reads for that request.
        var play = new Play(replies);
        play.Home();
        // The three-second wait gives the scene change time to finish: the tap only asks for it,
        // and the load happens at the end of a frame.
        play.Run("tap " + gotoScreen, "wait 3");
        return play;
    }

    // A row of the list on show (rows of the other tabs stay, hidden), and a label or object of it.
    static GameObject Shown(string row) => System.Linq.Enumerable.First(Engine.Objects, o => o.name == row && o.activeInHierarchy);
    static string Row(string row, string label) => Part(row, label).GetComponent<UILabel>().text;
    /// <summary>
    /// Find takes a slash-separated path and returns null when a part is missing, and the following
    /// .gameObject then throws NullReferenceException.
    /// </summary>
    static GameObject Part(string row, string part) => Shown(row).transform.Find(part).gameObject;

    [Fact]
    public void BagListsWeaponsMaterialsItemsKeysAndPets()
    {
        // The using declaration disposes the play when the test ends, including when an assertion
        // throws.
        using var play = Open("GotoInventory");
        Assert.Equal("10_NewInventory", play.Scene);
        Assert.Equal("가방", Play.Label("InventoryTitle"));
        // Gold is shown with comma grouping. The weapon test raises this 100,000 to 103,000 with a
        // 3,000 reward.
        Assert.Equal("100,000", Play.Label("GoldLB"));
        Assert.Equal("불꽃의 활", Row("Item000", "NameLB"));
        Assert.Equal("W_01_01", Part("Item000", "ItemImg").GetComponent<UISprite>().spriteName);
        // UsedImg marks the worn weapon: it is active on the first row and hidden on the second.
        Assert.True(Part("Item000", "UsedImg").activeSelf);
        Assert.False(Part("Item001", "UsedImg").activeSelf);
        // Tabs 3 to 7 swap the list, and each switch is followed by a two-second wait before rows
        // are read. After a switch, a name like Item001 means a different row than before it.
        play.Run("tap TabClick Tab3", "wait 2");
        Assert.Equal("W_03_02", Part("Item001", "ItemImg").GetComponent<UISprite>().spriteName);
        play.Run("tap TabClick Tab4", "wait 2");
        Assert.Equal("빛의 결정", Row("Item001", "NameLB"));
        Assert.Equal("x3", Row("Item001", "CntLB"));
        play.Run("tap TabClick Tab5", "wait 2");
        Assert.Equal("체력 물약", Row("Item000", "NameLB"));
        play.Run("tap TabClick Tab6", "wait 2");
        Assert.Equal("황금 열쇠", Row("Key002", "NameLB"));
        play.Run("tap TabClick Tab7", "wait 2");
        // The pet tab shows rank text and a PetPresent mark, which ChosenPetIsMarkedAndShownAtHome
        // moves to another pet.
        Assert.Equal("C랭크", Row("Pet000", "PetLevelLB"));
        Assert.True(Part("Pet000", "PetPresent").activeSelf);
        Assert.Equal("암흑용", Row("Pet005", "PetNameLB"));
    }

    [Fact]
    public void WeaponPanelWearsAndEnhances()
    {
        // The ad reward reply pays 3000 gold, so gold goes from 100,000 to 103,000 once the ad is
        // watched.
        using var play = Open("GotoInventory", new() { ["WFAN_ADShowReward_US"] = "{\"UserInfo\":[{\"reward_gold\":3000}]}" });
        play.Run("tap Item000 OnClick", "wait 1");
        Assert.True(Play.Shown("StrongPanel"));
        // The panel opens with 100% for the HP onics upgrade. The next tap is expected to succeed,
        // while the ATK onics tap is expected to fail.
        Assert.Equal("체력강화(오닉스):100%", Play.Label("HPStrongOnicsProbLB"));
        // Defence by gold already shows its final-complete text, so tapping it later is expected
        // to open neither the message panel nor the ad panel.
        Assert.Equal("최 종 완 료", Play.Label("DefStrongGoldLB"));
        play.Run("tap ClickStrongBtn HPStrongOnicsBtn", "wait 0.5");
        Assert.Equal("강 화 성 공 !", Play.Label("StrongMessageLB"));
        // The result message is expected gone 2 s after the tap: 0.5 s plus 1.5 s.
        play.Run("wait 1.5");
        Assert.False(Play.Shown("StrongMessagePanel"));
        play.Run("tap ClickStrongBtn ATKStrongOnicsBtn", "wait 0.5");
        Assert.Equal("강 화 실 패 !", Play.Label("StrongMessageLB"));
        play.Run("wait 1.5", "tap ClickStrongBtn DefStrongGoldBtn", "wait 0.5");
        Assert.False(Play.Shown("StrongMessagePanel"));
        Assert.False(Play.Shown("ADShowMessagePanel"));
        // There is no wait here: the lack-of-gold ad panel is checked in the same step as the tap.
        play.Run("tap ClickStrongBtn ATKStrongGoldBtn");
        Assert.True(Play.Shown("ADShowMessagePanel"));
        Assert.StartsWith("보유한 골드가 부족합니다", Play.Label("ADMessageLB"));
        // Run returns the text shown during its steps, and that text must hold the reward message.
        string said = play.Run("wait 5", "tap ClickRewardADShow", "wait 2");
        Assert.Contains("3,000 골드가 지급되었습니다", said);
        Assert.Equal("103,000", Play.Label("GoldLB"));
        Assert.False(Play.Shown("ADShowMessagePanel"));
        // Saving the worn weapon closes the panel and leaves the first row marked as worn.
        play.Run("tap ClickWeaponWearSaveBtn", "wait 2");
        Assert.False(Play.Shown("StrongPanel"));
        Assert.True(Part("Item000", "UsedImg").activeSelf);
    }

    [Fact]
    public void EnhanceCostsAndChanceDecide()
    {
        // Costs sit at the edge of the 100,000 gold the bag shows. HP by gold costs exactly
        // 100,000 at 100% and succeeds. Defence by gold costs 100,001 and opens the ad panel.
        // Defence by onics needs 101 and gives the lack-of-onics message. Both ATK taps are
        // expected to show no result panel, and wear_check 0 hides WeaponUsedBG.
        string strong = "{\"UserInfo\":[{\"hp_strong_level\":9,\"def_strong_level\":0,\"atk_strong_level\":10," +
            "\"hp_strong_next_gold_prob\":100,\"hp_strong_next_onics_prob\":100,\"def_strong_next_gold_prob\":0,\"def_strong_next_onics_prob\":100," +
            "\"atk_strong_next_gold_prob\":100,\"atk_strong_next_onics_prob\":100,\"hp_strong_next_gold\":100000,\"hp_strong_next_onics\":10," +
            "\"def_strong_next_gold\":100001,\"def_strong_next_onics\":101,\"atk_strong_next_gold\":1,\"atk_strong_next_onics\":1,\"wear_check\":0," +
            "\"weapon_name\":\"w\",\"weapon_img_name\":\"W_01_01\",\"strong_hp\":1,\"strong_def\":1,\"strong_atk_n\":\"1\",\"strong_atk_s1\":\"1\"," +
            "\"strong_atk_s2\":\"1\",\"strong_atk_s3\":\"1\",\"strong_atk_s4\":\"1\"}]}";
        using var play = Open("GotoInventory", new() { ["WFAN_UserWeaponStrongInfo_S"] = strong });
        play.Run("tap Item000 OnClick", "wait 1");
        Assert.False(Play.Shown("WeaponUsedBG"));
        play.Run("tap ClickStrongBtn ATKStrongGoldBtn", "tap ClickStrongBtn ATKStrongOnicsBtn", "wait 0.5");
        Assert.False(Play.Shown("StrongMessagePanel"));
        play.Run("tap ClickStrongBtn DefStrongOnicsBtn");
        Assert.StartsWith("보유한 오닉스가 부족합니다", Play.Label("MessageLB"));
        play.Run("tap MessageBoxClose", "tap ClickStrongBtn DefStrongGoldBtn");
        Assert.True(Play.Shown("ADShowMessagePanel"));
        play.Run("tap ADShowMessagePanelClose", "tap ClickStrongBtn HPStrongGoldBtn", "wait 0.5");
        Assert.False(Play.Shown("ADShowMessagePanel"));
        Assert.Equal("강 화 성 공 !", Play.Label("StrongMessageLB"));
    }

    [Fact]
    public void ItemAndMaterialSell()
    {
        using var play = Open("GotoInventory");
        // On tab 5 the second item is held twice and sells for 1,600, so 800 apiece.
        play.Run("tap TabClick Tab5", "wait 2", "tap Item001 OnClick");
        Assert.True(Play.Shown("ItemSalePanel"));
        Assert.Equal("2", Play.Label("ItemSaleCntLB"));
        Assert.Equal("1,600", Play.Label("ItemGoldLB"));
        // The count stays between 1 and the 2 held. Right from 2 gives 1, left from 1 gives 2, and
        // left from 2 wraps back to 1, for 800 gold.
        play.Run("tap ClickItemSaleRightBtn");
        Assert.Equal("1", Play.Label("ItemSaleCntLB"));
        play.Run("tap ClickItemSaleLeftBtn");
        Assert.Equal("2", Play.Label("ItemSaleCntLB"));
        play.Run("tap ClickItemSaleLeftBtn");
        Assert.Equal("1", Play.Label("ItemSaleCntLB"));
        Assert.Equal("800", Play.Label("ItemGoldLB"));
        // The row is kept before the sale so the test can see it destroyed afterwards, since a
        // destroyed Unity object compares equal to null.
        GameObject row = Shown("Item001");
        play.Run("tap ClickItemSaleWindowYes");
        Assert.True(Play.Shown("ItemSaleMessagePanel"));
        play.Run("tap ClickItemSaleMessageYes", "wait 2");
        Assert.Equal("아이템 판매가 완료되었습니다", Play.Label("MessageLB"));
        Assert.False(Play.Shown("ItemSalePanel"));
        Assert.True(row == null);
        play.Run("tap MessageBoxClose", "tap TabClick Tab4", "wait 2", "tap Item001 OnClick");
        // The second material is held 3 times (x3 on tab 4) at 15,000, so 5,000 each. Pressing
        // left takes the count to 2, for 10,000. Its picture uses MaterialImg2, not MaterialImg1.
        Assert.True(Play.Shown("MaterialImg2"));
        Assert.False(Play.Shown("MaterialImg1"));
        Assert.Equal("15,000", Play.Label("MaterialGoldLB"));
        play.Run("tap ClickMaterialSaleLeftBtn");
        Assert.Equal("10,000", Play.Label("MaterialGoldLB"));
        play.Run("tap ClickSaleWindowNo");
        Assert.False(Play.Shown("MaterialSalePanel"));
        // The first material is sold through the same yes and confirm taps, and the wait lets the
        // sale finish before the message is read.
        play.Run("tap Item000 OnClick", "tap ClickMaterialSaleWindowYes", "tap ClickMaterialSaleMessageYes", "wait 2");
        Assert.Equal("재료 판매가 완료되었습니다", Play.Label("MessageLB"));
        Assert.False(Play.Shown("MaterialSalePanel"));
    }

    [Fact]
    public void ChosenPetIsMarkedAndShownAtHome()
    {
        // The reply names P_003, of move kind f, as the chosen pet, and back at home it is
        // expected under Pet_Fly.
        using var play = Open("GotoInventory", new() { ["WFAN_SelectedMyPetInfo_S"] =
            "{\"UserInfo\":[{\"pet_id\":3,\"pet_imgname\":\"P_003\",\"pet_move_kind\":\"f\"}]}" });
        // Tapping Pet006 leaves the mark on Pet000, while tapping Pet002 takes the mark over.
        play.Run("tap TabClick Tab7", "wait 2", "tap Pet006 OnClick", "wait 1");
        Assert.True(Part("Pet000", "PetPresent").activeSelf);
        play.Run("tap Pet002 OnClick", "wait 1");
        Assert.True(Part("Pet002", "PetPresent").activeSelf);
        Assert.False(Part("Pet000", "PetPresent").activeSelf);
        // The chosen pet's image name is expected in a static of GMNewHome before the bag is left.
        Assert.Equal("P_003", (string)GMNewHome._pssPetName);
        play.Run("tap ClickBackBtn", "wait 5");
        Assert.Equal("01_NewHomeScene", play.Scene);
        Assert.Equal("Pet_Fly", Play.Object("P_003").transform.parent.name);
    }

    [Fact]
    public void PetsCombine()
    {
        using var play = Open("GotoPet");
        Assert.Equal("95_NewPet", play.Scene);
        Assert.Equal("불꽃여우", Row("Pet000", "PetNameLB"));
        // An S-rank pet is refused for combining, and the refusal shows in the text Run returns.
        Assert.Contains("S랭크 팻은 합성이 되지 않습니다", play.Run("tap Pet003 OnClick"));
        // Pet000 becomes the main pet, Pet001 and Pet002 fill the combine slots, and Pet000 again
        // adds one more. The result is 50% at 30,000 gold, taken at once from 100,000 to leave
        // 70,000, and Pet000's count shows 1.
        play.Run("tap Pet000 OnClick", "tap Pet001 OnClick", "tap Pet002 OnClick", "tap Pet000 OnClick");
        Assert.Equal("합성확률: 50%", Play.Label("CombinProbLB"));
        Assert.Equal("30,000", Play.Label("CombinPayLB"));
        Assert.Equal("70,000", Play.Label("GoldLB"));
        Assert.Equal("1", Row("Pet000", "PetCntLB"));
        // With the slots full, another pet is refused.
        Assert.Contains("합성 팻이 다 찼습니다", play.Run("tap Pet002 OnClick"));
        play.Run("tap CombinBtnClick", "wait 3");
        Assert.True(Play.Shown("Result_Panel"));
        Assert.Contains(Play.Label("ResultLB"), new[] { "합 성 성 공 !", "합 성 실 패 !" });
        Assert.Equal("B랭크", Play.Label("ResultPetLevelLB"));
        play.Run("tap Result_Panel_Close", "wait 2");
        Assert.False(Play.Shown("Result_Panel"));
        // After the result, the chance label resets to 0% with a space before the colon, unlike
        // the 50% label, and the assertions match each form exactly.
        Assert.Equal("합성확률 : 0%", Play.Label("CombinProbLB"));
        // Pet000's count shows 3 again after the combine.
        Assert.Equal("3", Row("Pet000", "PetCntLB"));
    }

    [Fact]
    public void CombineCostsAndRefusals()
    {
        using var play = Open("GotoPet");
        // Combining with no pet chosen gives a message box, which must be closed before the next
        // tap.
        play.Run("tap CombinBtnClick");
        Assert.Equal("합성팻을 선택해주세요", Play.Label("MessageLB"));
        // Tapping Pet000 twice gives one main copy and one combine copy: 5% for 10,000.
        play.Run("tap MessageBoxClose", "tap Pet000 OnClick", "tap Pet000 OnClick");
        Assert.Equal("합성확률: 5%", Play.Label("CombinProbLB"));
        Assert.Equal("10,000", Play.Label("CombinPayLB"));
        // A third Pet000 is refused because it is worn, leaving its count at 1.
        Assert.Contains("장착된 팻은 합성(진화) 할 수 없습니다", play.Run("tap Pet000 OnClick"));
        Assert.Equal("1", Row("Pet000", "PetCntLB"));
        // The main slot cannot be emptied while a combine slot is filled. Emptying slot 2 and then
        // slot 1 brings the count back to 3 and the gold back to 100,000.
        play.Run("tap CombinPetClick Pet_01_Img");
        Assert.Equal("메인팻 제거는 합성팻 제거 후에 가능합니다", Play.Label("MessageLB"));
        play.Run("tap MessageBoxClose", "tap CombinPetClick Pet_02_Img", "tap CombinPetClick Pet_01_Img");
        Assert.Equal("3", Row("Pet000", "PetCntLB"));
        Assert.Equal("100,000", Play.Label("GoldLB"));
        // Pet002 twice is refused for lack of gold, and its count stays at 1.
        play.Run("tap Pet002 OnClick", "tap Pet002 OnClick");
        Assert.Equal("팻 합성 골드가 부족합니다", Play.Label("MessageLB"));
        Assert.Equal("1", Row("Pet002", "PetCntLB"));
        // Pet001 as main with Pet000 costs exactly the 100,000 held, which is allowed, leaves 0
        // gold and gives 3%.
        play.Run("tap MessageBoxClose", "tap CombinPetClick Pet_01_Img", "tap Pet001 OnClick", "tap Pet000 OnClick");
        Assert.Equal("합성확률: 3%", Play.Label("CombinProbLB"));
        Assert.Equal("100,000", Play.Label("CombinPayLB"));
        Assert.Equal("0", Play.Label("GoldLB"));
    }

    [Fact]
    public void PetsEvolve()
    {
        // The reply sets gold to 30,000,000. The first evolution at 5,000,000 leaves 25,000,000,
        // and the second at 15,000,000 leaves 10,000,000.
        using var play = Open("GotoPet", new() { ["WFAN_UserAllInfo_S"] = "{\"UserInfo\":[{\"name\":\"player\",\"char_id\":1,\"weapon_id\":1," +
            "\"gam\":100,\"gold\":30000000,\"action\":20,\"action_plus\":0,\"fpoint\":1,\"level_id\":2,\"exp\":10,\"next_exp\":100," +
            "\"count_onics_ad_show\":0,\"count_action_ad_show\":0,\"action_plus_time\":\"2017-01-05 00:00:00\"}]}" });
        play.Run("tap TabClick2 Tab2", "wait 2");
        // A C-rank pet cannot evolve, and pets of different attributes cannot be paired.
        Assert.Contains("C랭크 팻은 진화를 할 수 없습니다", play.Run("tap Pet000 OnClick"));
        Assert.Contains("속성이 동일한 팻만 진화가 가능합니다", play.Run("tap Pet003 OnClick", "tap Pet004 OnClick"));
        play.Run("tap Pet003 OnClick");
        Assert.Equal("5,000,000", Play.Label("EvolutionPayLB"));
        Assert.Equal("25,000,000", Play.Label("GoldLB"));
        // The evolution result is given 4 s to show. The evolved pet's name gets a suffix, and the
        // third attribute label stays hidden.
        play.Run("tap EvolutionBtnClick", "wait 4");
        Assert.True(Play.Shown("EvolutionResult_Panel"));
        Assert.Equal("번개늑대(진화)", Play.Label("EvResultPetNameLB"));
        Assert.False(Play.Shown("EvResultPetAttr3LB"));
        play.Run("tap Click_EvolutionResultClose", "wait 2");
        Assert.False(Play.Shown("EvolutionResult_Panel"));
        play.Run("tap Pet005 OnClick", "tap Pet005 OnClick");
        Assert.Equal("15,000,000", Play.Label("EvolutionPayLB"));
        Assert.Equal("10,000,000", Play.Label("GoldLB"));
    }

    [Fact]
    public void BookShowsWeaponsPetsAndThePreview()
    {
        // The reply gives the pet's function text with empty second and third lines, and
        // StartsWith allows whatever the label adds after it.
        using var play = Open("GotoBook", new() { ["WFAN_OnePetFuncInfo_S"] =
            "{\"UserInfo\":[{\"func_desc\":\"공격력 10% 증가\",\"func_desc2\":\"\",\"func_desc3\":\"\"}]}" });
        Assert.Equal("도감", Play.Label("BookTitle"));
        Assert.Equal("바람의 활", Row("Item001", "NameLB"));
        // Tapping GotoSelectedPlayerSkill before a weapon is chosen leaves the scene at
        // 20_NewBook. Choosing Item001 then opens NewSkillUnit, with skill labels indexed as in
        // SkillName[2].
        play.Run("tap GotoSelectedPlayerSkill", "wait 1", "tap Item001 OnClick", "wait 2");
        Assert.Equal("20_NewBook", play.Scene);
        Assert.True(Play.Shown("NewSkillUnit"));
        Assert.Equal("화염 폭발", Play.Label("SkillName[2]"));
        Assert.Equal("공격력 : 450\n공격범위 : 광역 공격\n공격쿨타임 : 5초", Play.Label("SkillDes[2]"));
        // The materials tab answers to Tab2Click, while the other tabs use TabClick.
        play.Run("tap Tab2Click Tab2", "wait 2");
        Assert.Equal("x2", Row("Material001", "CntLB"));
        play.Run("tap TabClick Tab4", "wait 2", "tap Pet003 OnClick", "wait 2");
        Assert.True(Play.Shown("NewPetDetailInfo"));
        Assert.Equal("* 이름 : 번개늑대", Play.Label("PetNameLB"));
        Assert.Equal("* 유형 : 공격형", Play.Label("PetKind2NameLB"));
        Assert.StartsWith("공격력 10% 증가", Play.Label("PetFuncDescLB"));
        // After the first weapon on tab 2 is chosen, the same button loads 24_NewBookSkill.
        play.Run("tap TabClick Tab2", "wait 2", "tap Item000 OnClick", "wait 2", "tap GotoSelectedPlayerSkill", "wait 1");
        Assert.Equal("24_NewBookSkill", play.Scene);
    }
}
