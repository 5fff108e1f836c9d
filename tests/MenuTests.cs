// The menu, "0_Menu", reached at start through "LoadingScene".
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// A level counts as locked while its lock image is enabled. Any finds the image even when it
    /// is not shown, unlike Find, which only takes active objects.
    /// </summary>
    static bool Locked(string m, int i) { return Any("im_Lock" + m + "_" + i).GetComponent<Image>().enabled; }

    [Fact]
    public void Start_opens_main_page_with_music_and_coins()
    {
        StaticVariables.mi_TotalCoins = 1234;
        Begin();                                     // loads "LoadingScene" alone; it goes on to the menu
        Assert.Equal("0_Menu", Scene);
        Assert.Equal("Main menu", Text("Text_Page"));
        // Of the menu's four pages, only the first is active at start.
        Assert.Equal(new[] { true, false, false, false }, MenuHandler._instance.mg_UIObjs.Select(p => p.activeSelf));
        Assert.True(Sound_Manager._instance.Sound_Menu.isPlaying);
        Assert.Equal("1234", Text("Text_Coins"));
    }

    [Fact]
    public void Sound_switches_off_and_on()
    {
        StaticVariables.iSoundStatus = 0;            // saved off: applied when the menu starts
        Begin();
        Go("click Btn_Settings");
        SoundIs(false);
        Go("click Btn_Sound", "wait 0.2");
        Assert.Equal(1, StaticVariables.iSoundStatus);
        SoundIs(true);
        Go("click Btn_Sound", "wait 0.2");
        Assert.Equal(0, StaticVariables.iSoundStatus);
        SoundIs(false);
    }

    /// <summary>
    /// Both the listener volume and the labels follow the status: on gives volume 1 and the "Sound
    /// On" label, off gives volume 0 and "Sound Off", and the other label must be hidden.
    /// </summary>
    static void SoundIs(bool on)
    {
        Assert.Equal(on ? 1f : 0f, AudioListener.volume);
        Assert.Equal(on ? "Sound On" : "Sound Off", Text(on ? "Text_SoundOn" : "Text_SoundOff"));
        Assert.False(Active(on ? "Text_SoundOff" : "Text_SoundOn"));
    }

    [Fact]
    public void Store_and_packs_fade_and_one_button_pulses()
    {
        Begin();
        Go("click Btn_StoreM", "wait 1");
        Assert.Equal("Store", Text("Text_Page"));
        Assert.Equal(1f, Alpha("Store"));
        var items = MenuHandler._instance.mg_Store.GetComponent<StoreBtnHighlight>().mlist_Btns;
        var grown = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 15; i++)
        {
            EngineHost.Step();
            foreach (var b in items) if (b.transform.localScale.x > 1.05f) grown.Add(b.name);
        }
        // Across 15 steps exactly one store button may grow past 1.05 in x; none, or more than
        // one, fails Assert.Single.
        Assert.Single(grown);
        Go("click Btn_Packs", "wait 0.6");
        Assert.Equal(1f, Alpha("Packs"));
        Assert.False(Active("Store"));
        // Leaving the store for the packs must return every store button to its plain scale.
        Assert.All(items, b => Assert.Equal(Vector3.one, b.transform.localScale));
        Go("click Btn_SetBack", "wait 0.1");
        Assert.Equal("Main menu", Text("Text_Page"));
        Assert.False(Active("StorePage"));
    }

    [Fact]
    public void Mode_and_levels_show_numbers_and_locks()
    {
        StaticVariables.mi_UnlockedLevelsCr = 3;
        StaticVariables.mi_UnlockedLevelsTa = 2;
        Begin();
        Go("click Btn_Play");
        Assert.Equal("Choose a mode", Text("Text_Page"));
        Go("click Btn_Career", "wait 1");
        Assert.Equal("Career", Text("Text_Page"));
        var sel = LevelSelectionHandler._instance;
        ListShows("C", 3, sel.mlist_sprULC, sel.mlist_sprLC);
        Go("click Btn_LSBack", "wait 0.1");
        Assert.Equal("Choose a mode", Text("Text_Page"));
        Assert.False(Active("LevelSelC"));
        Go("click Btn_Timer", "wait 1");
        Assert.Equal("Timer Attack", Text("Text_Page"));
        ListShows("T", 2, sel.mlist_sprULT, sel.mlist_sprLT);
    }

    // Each level's number, its lock, and its open or locked sprite.
    static void ListShows(string m, int unlocked, List<Sprite> open, List<Sprite> shut)
    {
        // The 15 levels are numbered from 1 and the sprite lists from 0, so level i uses open[i -
        // 1] or shut[i - 1]. With 3 unlocked, levels 1 to 3 are open, and level 4 shows shut[3]
        // and its lock.
        for (int i = 1; i <= 15; i++)
        {
            // Each level label is expected to carry a leading space before its number.
            Assert.Equal(" " + i, Text("Text_Level" + m + "_" + i));
            Assert.Equal(i > unlocked, Locked(m, i));
            var sprite = Find("Level" + m + "_" + i).transform.GetChild(0).GetComponent<Image>().sprite;
            Assert.Same(i <= unlocked ? open[i - 1] : shut[i - 1], sprite);
        }
    }

    [Fact]
    public void Choose_a_level_loads_Upgrade_or_asks_the_store()
    {
        StaticVariables.mi_UnlockedLevelsCr = 2;
        StaticVariables.mi_UnlockedLevelsTa = 3;
        Begin();
        Go("click Btn_Play", "click Btn_Career", "click LevelC_3", "wait 0.5");
        // Career level 3 is past the 2 unlocked, so a store purchase is asked for instead. With it
        // logged as not paid, the level, the unlock count and the scene all stay as they were.
        Assert.True(Logged("BuyItem :::: item 2 not paid"));
        Assert.Equal(1, StaticVariables.mi_CurrentLevel);
        Assert.Equal(2, StaticVariables.mi_UnlockedLevelsCr);
        Assert.Equal("0_Menu", Scene);
        // Timer level 3 is within the 3 unlocked, so it is chosen at once and "LoadingScene" comes
        // first, with Upgrade after a further second.
        Go("click Btn_LSBack", "click Btn_Timer", "click LevelT_3");
        Assert.Equal(3, StaticVariables.mi_CurrentLevel);
        Assert.Equal("LoadingScene", Scene);
        Go("wait 1");
        Assert.Equal("Upgrade", Scene);
    }

    [Fact]
    public void Services_are_reached_and_free_cash_adds_1000()
    {
        Begin();
        Go("click Btn_MG", "click Btn_LB", "click Btn_Ach", "click Btn_FreeCash", "wait 0.1");
        Assert.True(Logged("would show More Games"));
        Assert.True(Logged("would show Leaderboards"));
        Assert.True(Logged("would show Achievements"));
        Assert.True(Logged("Reward Video watched"));
        // The reward is expected to give a total of 1000, both in the static and on the coin
        // label.
        Assert.Equal(1000, StaticVariables.mi_TotalCoins);
        Assert.Equal("1000", Text("Text_Coins"));
    }

    [Fact]
    public void Unlock_all_levels_opens_both_modes_and_hides_offers()
    {
        Begin();
        // The unlock is called directly, with no click or store step.
        LevelSelectionHandler._instance.UnlockAllLvls();
        Assert.Equal(15, StaticVariables.mi_UnlockedLevelsCr);
        Assert.Equal(15, StaticVariables.mi_UnlockedLevelsTa);
        // All includes inactive objects, so every copy of the offer button must be switched off.
        Assert.All(All("Btn_UALevels"), b => Assert.False(b.activeSelf));
        Assert.False(Any("Btn_NoAds").activeSelf);
        Go("click Btn_Play", "click Btn_Career", "wait 0.1");
        // Both level lists must show no lock on any of the 15 levels after the unlock.
        Assert.All(Enumerable.Range(1, 15), i => Assert.False(Locked("C", i)));
        Go("click Btn_LSBack", "click Btn_Timer", "wait 0.1");
        Assert.All(Enumerable.Range(1, 15), i => Assert.False(Locked("T", i)));
    }
}
