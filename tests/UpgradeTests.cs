// The "Upgrade" scene, reached from the menu's level list.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Exercises the Upgrade scene reached through Begin and ToUpgrade: sliding through the sharks,
/// buying with coins or through the store, unlocking shark 2 by sharing, starting play with the
/// chosen shark, the store page, the back button and unlock-all. Helpers read a model's x position
/// and a shark's flag in strUnlockedSharks, and Next presses the next button and waits 1 s so the
/// slide settles. Coins and unlocked levels are set before Begin so the scene starts with them.
/// </summary>
public class UpgradeTests : GameTest
{
    static float X(int shark) { return Any("SharkModel_" + shark).transform.position.x; }
    /// <summary>
    /// Sharks are numbered from 1, so shark n is character n - 1, and '1' means unlocked.
    /// </summary>
    static char Unlocked(int shark) { return StaticVariables.strUnlockedSharks[shark - 1]; }
    static void Next(int times = 1) { for (int i = 0; i < times; i++) Go("click Btn_NextUpgrade", "wait 1"); }

    [Fact]
    public void Browse_sharks_slides_models_and_shows_details()
    {
        Begin();
        ToUpgrade();
        Assert.Equal("Shark 1", Text("Text_SharkName"));
        Assert.False(Active("Btn_PrevUpgrade"));
        Assert.False(Active("WarnPanel"));
        // The shown shark sits at x = 0.25, with its neighbours 35 units to each side.
        Assert.Equal(0.25f, X(1), 2);
        Assert.Equal(35f, X(2), 2);
        Next();
        Assert.Equal(new[] { "Shark 2", "35 %", "30 %", "25 %" }, new[] { "Text_SharkName", "Text_SwimSpeed", "Text_KillPower", "Text_ImmunityPower" }.Select(Text));
        // One step slides every model 35 to the left.
        Assert.Equal(new[] { -35f, 0.25f, 35f }, new[] { X(1), X(2), X(3) });
        Assert.True(Active("Btn_Youtube"));
        Assert.False(Active("Btn_Buy"));
        // Shark 2 offers the share button and warning in place of a price.
        Assert.True(Active("WarnPanel"));
        Next();
        Assert.True(Active("Btn_Buy"));
        Assert.Equal("2000", Text("Text_SharkCost"));
        Assert.False(Active("Btn_Youtube"));
        // Twelve more steps from shark 3 reach shark 15, the last, where next is hidden.
        Next(12);
        Assert.Equal("Shark 15", Text("Text_SharkName"));
        Assert.False(Active("Btn_NextUpgrade"));
        Assert.True(Active("Btn_PrevUpgrade"));
    }

    [Fact]
    public void Buy_with_coins_or_ask_the_store()
    {
        StaticVariables.mi_TotalCoins = 2500;
        Begin();
        ToUpgrade();
        Next(2);
        Go("click Btn_Buy");
        // 2500 - 2000 = 500 coins remain after shark 3 is bought.
        Assert.Equal(500, StaticVariables.mi_TotalCoins);
        Assert.Equal('1', Unlocked(3));
        Assert.False(Active("Btn_Buy"));
        Next();
        // With 500 coins shark 4 is not paid for, so only a store request is logged, and the coins
        // and flag stay as they were.
        Go("click Btn_Buy");
        Assert.True(Logged("BuyItem :::: item 1 not paid"));
        Assert.Equal(500, StaticVariables.mi_TotalCoins);
        Assert.Equal('0', Unlocked(4));
        Assert.True(Active("Btn_Buy"));
    }

    [Fact]
    public void Share_unlocks_shark_2_a_second_later()
    {
        Begin();
        ToUpgrade();
        Next();
        Go("click Btn_Youtube");
        Assert.True(Logged("would share on Facebook"));
        Assert.Equal('0', Unlocked(2));
        Go("wait 1.1");
        // The unlock lands between 0 and 1.1 s after the share, not at once.
        Assert.Equal('1', Unlocked(2));
        Assert.False(Active("WarnPanel"));
        Assert.False(Active("Btn_Youtube"));
    }

    [Fact]
    public void Play_loads_the_level_with_an_unlocked_shark_only()
    {
        StaticVariables.mi_UnlockedLevelsCr = 2;
        Begin();
        ToUpgrade("Career", 2);
        Next();
        // Shark 2 is still locked, so Play asks for the subscribe and the share instead of
        // loading.
        Go("click Btn_Play");
        Assert.True(Logged("YOUTUBE SUBSCRIBE"));
        Assert.True(Logged("would share on Facebook"));
        Next();
        // For a locked shark with a price, Play calls the store and stays in Upgrade, keeping
        // shark 1 selected.
        Go("click Btn_Play");
        Assert.True(Logged("Call Inapp Purchase"));
        Assert.Equal("Upgrade", Scene);
        Assert.Equal(1, StaticVariables.mi_SelectedShark);
        Go("click Btn_PrevUpgrade", "wait 1", "click Btn_Play", "wait 1");
        Assert.Equal(2, StaticVariables.mi_SelectedShark);
        // Level 2 is a surface level, so shark 2 loads into the surface scene.
        Assert.Equal("GamePlay_Surface", Scene);
        Assert.Equal(StaticVariables.e_GamePlay.Surface, StaticVariables.m_GamePlay);
        Assert.Equal("PlayerShark_2(Clone)", Shark.name);
    }

    [Fact]
    public void Store_hides_sharks_and_switches_with_fades()
    {
        Begin();
        ToUpgrade();
        var up = UpgradeManager._instance;
        Go("click Btn_StoreM", "wait 1");
        // The store hides every shark model and swaps the page scales to zero and one.
        Assert.All(up.mg_Sharks, s => Assert.False(s.activeSelf));
        Assert.Equal(Vector3.zero, Any("SharkPage").transform.localScale);
        Assert.Equal(Vector3.one, Any("StorePage").transform.localScale);
        Assert.Equal(1f, Alpha("Store"));
        Go("click Btn_Packs", "wait 0.6");
        Assert.Equal(1f, Alpha("Packs"));
        Assert.False(Active("Store"));
        Go("click Btn_Store", "wait 0.6");
        Assert.Equal(1f, Alpha("Store"));
        Assert.False(Active("Packs"));
        Go("click Btn_BackStore", "wait 1");
        Assert.False(Active("Store"));
        Assert.All(up.mg_Sharks, s => Assert.True(s.activeSelf));
        Assert.Equal(Vector3.one, Any("SharkPage").transform.localScale);
        Assert.Equal(Vector3.zero, Any("StorePage").transform.localScale);
    }

    [Fact]
    public void Back_opens_the_menu_on_the_mode_level_list()
    {
        Begin();
        ToUpgrade("Timer");
        Go("click Btn_Back", "wait 1");
        Assert.Equal("0_Menu", Scene);
        Assert.True(StaticVariables.mb_ShowLevelsel);
        // In Timer mode, back opens the menu on the Timer Attack list with the Career list and
        // main page hidden.
        Assert.Equal("Timer Attack", Text("Text_Page"));
        Assert.False(Active("LevelSelC"));
        Assert.False(Active("MainPage"));
    }

    [Fact]
    public void Unlock_all_sharks_unlocks_every_shark_and_hides_offers()
    {
        Begin();
        ToUpgrade();
        UpgradeManager._instance.UnlockAllUpgrades();
        // All 15 flags become '1', so shark 2 shows no share offer and shark 3 no buy button.
        Assert.Equal("111111111111111", StaticVariables.strUnlockedSharks);
        Assert.False(Any("Btn_UnlockAllUpgrades").activeSelf);
        Assert.False(Any("Btn_NoAds").activeSelf);
        Next();
        Assert.False(Active("Btn_Youtube"));
        Assert.False(Active("WarnPanel"));
        Next();
        Assert.False(Active("Btn_Buy"));
    }
}
