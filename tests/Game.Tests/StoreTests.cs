/*
 * Tests the store from the home screen. Store builds a Play with an optional reply overlay, enters
 * the store and checks the scene. Rows gathers the visible store rows in Engine.Objects order, and
 * the tests index rows by that order, so a change in creation order shifts which row is rows[n].
 * The paid-billing tests turn InAppBilling's static test flag on inside try/finally, so a failed
 * assertion still switches it off for the tests after it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The store (40_NewStore) from the start: home → GotoStore, its tabs, sales, material exchange and billing.
public class StoreTests
{
    static Play Store(Dictionary<string, string> replies = null)
    {
        var play = new Play(replies);
        play.Home();
        play.Run("tap GotoStore", "wait 5");
        Assert.Equal("40_NewStore", play.Scene);
        return play;
    }

    /// <summary>
    /// activeInHierarchy drops rows under hidden tab containers, so only the selected tab's rows
    /// are counted.
    /// </summary>
    static NewStoreUnit[] Rows() => Engine.Objects.Where(o => o.tag == "StoreUnit" && o.activeInHierarchy).Select(o => o.GetComponent<NewStoreUnit>()).ToArray();

    [Fact]
    public void EachTabListsItsRows()
    {
        using var play = Store();
        Assert.Equal("100,000", Play.Label("GoldLB"));
        NewStoreUnit[] rows = Rows();
        // The first tab lists 14 rows, since each weapon has a gold row and a material-exchange
        // row; rows[1] is the exchange row for rows[0].
        Assert.Equal(14, rows.Length); // a weapon tab offers every row also for materials
        // Comparing one array of four values reports every mismatch in a single failure.
        Assert.Equal(new[] { "강철 활", "x1", "5,000", "Store_Gold" }, new[] { rows[0].NameLB.text, rows[0].CntLB.text, rows[0].PriceLB.text, rows[0].PriceImg.spriteName });
        Assert.Equal("재료 교환", rows[1].PriceLB.text);

        play.Run("tap TabClick Tab5", "wait 3");
        rows = Rows();
        Assert.Equal(7, rows.Length);
        Assert.True(Play.Shown("TabContents[4]"));
        Assert.False(Play.Shown("TabContents[0]"));
        Assert.Equal("철광석\n(대검)", rows[3].NameLB.text);

        play.Run("tap TabClick Tab8", "wait 3");
        rows = Rows();
        Assert.Equal(new[] { "오닉스 50", "x50", "1,100", "Store_Cash" }, new[] { rows[4].NameLB.text, rows[4].CntLB.text, rows[4].PriceLB.text, rows[4].PriceImg.spriteName });
    }

    [Fact]
    public void BuyingAsksFirstThenSellsAndShowsTheAmounts()
    {
        // The overlaid user reply sets gam 70, gold 95000, action 20 plus action_plus 5, and
        // fpoint 3. The labels must then show 95,000, 70, 25 and 3, proving they are refreshed
        // from the server after the sale.
        using var play = Store(new() { ["WFAN_SelectProductSale_SUI"] = "{\"UserInfo\":[{\"resultVal1\":\"강철 활을 구매했습니다\",\"resultVal2\":\"ok\",\"resultVal3\":\"\"}]}",
                                       ["WFAN_UserAllInfo_S"] = "{\"UserInfo\":[{\"gam\":70,\"gold\":95000,\"action\":20,\"action_plus\":5,\"fpoint\":3,\"level_id\":2,\"name\":\"player\",\"char_id\":1,\"weapon_id\":1,\"exp\":10,\"next_exp\":100,\"count_onics_ad_show\":0,\"count_action_ad_show\":0,\"action_plus_time\":\"2017-01-05 00:00:00\"}]}" });
        play.Run("tap TabClick Tab5", "wait 3", "tap Store000 OnClick");
        Assert.True(Play.Shown("SaleMessagePanel"));
        Assert.Equal("선택하신 상품을 구매하시겠습니까?", Play.Label("SaleMessageLB"));
        // Answering no closes the question without selling anything.
        play.Run("tap SaleNo");
        Assert.False(Play.Shown("SaleMessagePanel"));

        play.Run("tap Store000 OnClick", "tap SaleYes", "wait 3");
        Assert.Equal("강철 활을 구매했습니다", Play.Label("MessageLB"));
        Assert.True(Play.Shown("MessageBoxPanel"));
        Assert.False(Play.Shown("LoadingPanel"));
        Assert.Equal(new[] { "95,000", "70", "25", "3" }, new[] { Play.Label("GoldLB"), Play.Label("GamLB"), Play.Label("ActionLB"), Play.Label("FPointLB") });
    }

    [Fact]
    public void AWeaponRowExchangesItsMaterials()
    {
        using var play = Store();
        // Store002 is a material-exchange row. After the exchange, the first material reads 5 held
        // of 3 needed, and a second material is named.
        play.Run("tap Store002 OnClick", "tap SaleYes", "wait 3");
        Assert.Equal(": 5 / 3", Play.Label("MaterialCnt[0]"));
        Assert.Equal("마력석", Play.Label("MaterialNames[1]"));
        Assert.Equal("무기와 재료 교환이 정상적으로 처리되었습니다", Play.Label("MessageLB"));
    }

    [Fact]
    public void NotEnoughGoldOrMaterialsIsTold()
    {
        // The shortage reply has 1 of 3 held, so the count is wrapped in red markup. Only one
        // material is shown, and no sale message is set.
        using var play = Store(new() { ["WFAN_SelectProductSale_SUI"] = "{\"UserInfo\":[{\"resultVal1\":\"골드가 부족합니다\",\"resultVal2\":\"notok\",\"resultVal3\":\"\"}]}",
                                       ["WFAN_ReturnMaterialLack_S"] = "{\"UserInfo\":[{\"material_name\":\"철광석\",\"user_material_cnt\":1,\"material_cnt\":3}]}" });
        play.Run("tap Store002 OnClick", "tap SaleYes", "wait 3");
        Assert.Equal(": [FF0000]1[-] / 3", Play.Label("MaterialCnt[0]"));
        Assert.False(Play.Shown("MaterialNames[1]"));
        Assert.Equal("", Play.Label("MessageLB"));

        // A sale answered notok shows the server's message and leaves gold at 100,000.
        play.Run("tap TabClick Tab5", "wait 3", "tap Store000 OnClick", "tap SaleYes", "wait 3");
        Assert.Equal("골드가 부족합니다", Play.Label("MessageLB"));
        Assert.Equal("100,000", Play.Label("GoldLB"));
    }

    [Fact]
    public void OnicsAskBillingAndAnUnpaidAnswerChangesNothing()
    {
        // The server reply says ok, but billing is unpaid by default, so the store reports the
        // payment as incomplete and gold and gam keep their starting values.
        using var play = Store(new() { ["WFAN_SelectProductSale_SUI"] = "{\"UserInfo\":[{\"resultVal1\":\"saved\",\"resultVal2\":\"ok\",\"resultVal3\":\"\"}]}" });
        play.Run("tap TabClick Tab8", "wait 3", "tap Store004 OnClick", "tap SaleYes", "wait 3");
        Assert.Equal("결제가 완료되지 않았습니다", Play.Label("MessageLB"));
        Assert.Equal(new[] { "100,000", "100" }, new[] { Play.Label("GoldLB"), Play.Label("GamLB") });
    }

    [Fact]
    public void PaidOnicsAreSaved()
    {
        using var play = Store(new() { ["WFAN_SelectProductSale_SUI"] = "{\"UserInfo\":[{\"resultVal1\":\"오닉스가 지급되었습니다\",\"resultVal2\":\"ok\",\"resultVal3\":\"\"}]}" });
        try
        {
            InAppBilling.SetPaidForTests(true);
            play.Run("tap TabClick Tab8", "wait 3", "tap Store005 OnClick", "tap SaleYes", "wait 3");
            Assert.Equal("오닉스가 지급되었습니다", Play.Label("MessageLB"));
            Assert.False(Play.Shown("LoadingPanel"));
        }
        finally { InAppBilling.SetPaidForTests(false); }
    }

    [Fact]
    public void AnUnpaidPetPackageGivesNothing()
    {
        using var play = Store();
        // Unpaid, the pet package panel closes and the first slot keeps its guide sprite and an
        // empty level.
        play.Run("tap SalePetPackage PetSale01Btn", "wait 3");
        Assert.Equal("결제가 완료되지 않았습니다", Play.Label("MessageLB"));
        Assert.False(Play.Shown("PetPackageSalePanel"));
        Assert.Equal("MM_Guide", Play.Object("PetImg[0]").GetComponent<UISprite>().spriteName);
        Assert.Equal("", Play.Label("PetLevelLB[0]"));
    }

    [Fact]
    public void PaidPetPackagesOpenOneByOneOrAllAtOnce()
    {
        using var play = Store(new() { ["WFAN_PackagePetRandom_S"] = "{\"UserInfo\":[{\"pet_imgname\":\"Pet_Wolf\",\"pet_id\":7}]}" });
        try
        {
            InAppBilling.SetPaidForTests(true);
            play.Run("tap SalePetPackage PetSale01Btn", "wait 3");
            Assert.NotEqual("결제가 완료되지 않았습니다", Play.Label("MessageLB"));
            // Each of the 11 pets is opened by its own two-digit BG tap. CompleteBtn stays hidden
            // until all eleven are out, and every pet takes the overlaid image with "_Img" added.
            for (int i = 0; i < 11; i++)
            {
                Assert.False(Play.Shown("CompleteBtn"));
                play.Run("tap Click_PetPackageOnePet PetBG_" + i.ToString("00"), "wait 1.5");
                Assert.Equal("Pet_Wolf_Img", Play.Object("PetImg[" + i + "]").GetComponent<UISprite>().spriteName);
                Assert.Contains(Play.Label("PetLevelLB[" + i + "]"), new[] { "S", "A", "B", "C" });
            }
            Assert.True(Play.Shown("CompleteBtn"));
            // The first pet's level is expected to be S or A, so the first draw is held above B
            // and C.
            Assert.Contains(Play.Label("PetLevelLB[0]"), new[] { "S", "A" });

            // The second package opens all pets with one tap, showing CompleteBtn2 with the first
            // pet at S.
            play.Run("tap PetPackageClose", "wait 3", "tap SalePetPackage PetSale02Btn", "wait 3", "tap Click_PetPackageAllBtn", "wait 1.5");
            Assert.True(Play.Shown("CompleteBtn2"));
            Assert.Equal("S", Play.Label("PetLevelLB2[0]"));
            Assert.All(Enumerable.Range(0, 11), i => Assert.Equal("Pet_Wolf_Img", Play.Object("PetImg2[" + i + "]").GetComponent<UISprite>().spriteName));
        }
        finally { InAppBilling.SetPaidForTests(false); }
    }
}
