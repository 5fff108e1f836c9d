// The rules the jobs rest on, related cases grouped.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static StaticVariables.e_GameMode;

/// <summary>
/// Checks single rules directly instead of through play: the mapping from level to scene, the
/// unlock and reward arithmetic of Show_LCProperties, the random time-reward bands, the coin
/// threshold for buying a shark, Check_LC's all-zero condition, the timer text formats and
/// ClampAngle. Some tests load a level or the Upgrade scene only to get the singletons, then
/// overwrite static fields. Others build bare components inside EngineHost.Build on an inactive
/// object and set counts by hand.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void LoadLevel_maps_levels_to_surface_and_underwater_scenes()
    {
        Begin();
        ToUpgrade();
        int[] under = { 1, 3, 6, 7, 9, 11, 13, 15 };
        // Select is lazy, so LoadLevel only runs when Assert.Equal enumerates got, once per level
        // in order, and each string is read right after its own call.
        var got = Enumerable.Range(1, 16).Select(l =>
        {
            StaticVariables.mi_CurrentLevel = l;
            UpgradeManager._instance.LoadLevel();
            return l + " " + StaticVariables._sSceneToLoad + " " + StaticVariables.m_GamePlay;
        });
        var want = Enumerable.Range(1, 16).Select(l => under.Contains(l) || l == 16
            ? l + " GamePlay_UnderWater UnderWater" : l + " GamePlay_Surface Surface");   // 16: left as it was
        Assert.Equal(want, got);
    }

    [Theory]
    [InlineData(Career, 3, 2, 3)]
    [InlineData(Career, 15, 15, 15)]
    [InlineData(TimerAttack, 3, 3, 4)]
    [InlineData(TimerAttack, 3, 1, 3)]
    [InlineData(TimerAttack, 15, 15, 15)]
    public void Next_level_unlocks_only_from_the_last_unlocked(StaticVariables.e_GameMode mode, int unlocked, int current, int expected)
    {
        // Level 1 is loaded only to get InGameUIHandler; the mode and counters are then set by
        // hand.
        GoToLevel(Career, 1);
        StaticVariables.m_GameMode = mode;
        StaticVariables.mi_UnlockedLevelsCr = StaticVariables.mi_UnlockedLevelsTa = unlocked;
        StaticVariables.mi_CurrentLevel = current;
        InGameUIHandler._instance.Show_LCProperties();
        // Only the active mode's counter moves, and only when the current level is the last
        // unlocked one: TimerAttack 3/3 gives 4, Career 3/2 stays 3, and 15 stays 15.
        Assert.Equal(mode == Career ? expected : unlocked, StaticVariables.mi_UnlockedLevelsCr);
        Assert.Equal(mode == Career ? unlocked : expected, StaticVariables.mi_UnlockedLevelsTa);
        Assert.Equal(150 * current, InGameUIHandler._instance.mi_LevelReward);
    }

    [Theory]
    [InlineData(30.5f, 100, 124)]
    [InlineData(30f, 50, 74)]
    [InlineData(15.5f, 50, 74)]
    [InlineData(15f, 25, 34)]
    public void Time_reward_follows_the_time_left(float left, int min, int max)
    {
        GoToLevel(Career, 1);
        var ui = InGameUIHandler._instance;
        TimerHandler._instance.TimeInSec = left;
        // 300 calls to the random reward collect every value in the band; sorted and distinct,
        // they must form the full run min to max.
        var seen = Enumerable.Range(0, 300).Select(i => { ui.Show_LCProperties(); return ui.mi_TimerReward; }).Distinct().OrderBy(v => v);
        // More than 30 s left gives 100–124, 15.5 to 30 gives 50–74, and 15 gives 25–34.
        Assert.Equal(Enumerable.Range(min, max - min + 1), seen);
        Assert.Equal(150 + ui.mi_TimerReward, ui.mi_TotalReward);
    }

    [Theory]
    [InlineData(2000, true)]
    [InlineData(1999, false)]
    public void PurchaseCheck_buys_only_with_enough_coins(int coins, bool bought)
    {
        StaticVariables.mi_TotalCoins = coins;
        Begin();
        ToUpgrade();
        // 2000 coins are exactly enough, leaving 0, while 1999 fails and logs the store request.
        UpgradeManager._instance.mi_SharkID = 3;                  // costs 2000
        UpgradeManager._instance.OnBtnClick("Btn_Buy");
        Assert.Equal(bought ? 0 : coins, StaticVariables.mi_TotalCoins);
        // Shark 3 is the third character of the unlock string, which flips to '1' on purchase.
        Assert.Equal(bought ? "101000000000000" : "100000000000000", StaticVariables.strUnlockedSharks);
        Assert.Equal(!bought, Logged("BuyItem :::: item 1"));
    }

    // A LevelInfo with its GameManager and InGameUIHandler; counts in order: boats, hunters,
    // people, scubas, stars, fish, crocodiles, deers.
    static LevelInfo Panel(string counts)
    {
        LevelInfo li = null;
        EngineHost.Build(() =>
        {
            var off = new GameObject("Off");
            off.SetActive(false);                    // their scene set-up is not wanted here
            GameManager._instance = off.AddComponent<GameManager>();
            li = GameManager._instance.scr_LevelInfo = off.AddComponent<LevelInfo>();
            InGameUIHandler._instance = off.AddComponent<InGameUIHandler>();
        });
        Counts(li, counts);
        return li;
    }

    static void Counts(LevelInfo li, string counts)
    {
        // Exactly eight space-separated integers are needed, or the indexing throws; the total is
        // their sum, e.g. "0 0 1 0 0 0 0 0" gives 1.
        var c = counts.Split(' ').Select(int.Parse).ToArray();
        li.mi_BoatsCount = c[0]; li.mi_HuntersCount = c[1]; li.mi_PeopleCount = c[2]; li.mi_ScubaCount = c[3];
        li.mi_StarsCount = c[4]; li.mi_FishCount = c[5]; li.mi_CrocodileCount = c[6]; li.mi_DeersCount = c[7];
        li._iTotatlTargets = c.Sum();
    }

    [Fact]
    public void Check_LC_finishes_only_when_every_count_is_0()
    {
        var li = Panel("0 0 0 0 0 0 0 0");
        // Each pass leaves just kind k at 1; no single kind left over may finish the level or
        // schedule Call_LC.
        for (int k = 0; k < 8; k++)
        {
            Counts(li, string.Join(" ", Enumerable.Range(0, 8).Select(i => i == k ? 1 : 0)));
            li.Check_LC();
            Assert.True(GameManager._instance.m_GameState == GameManager.e_Gamestate.GamePlay, "kind " + k + " left");
            Assert.False(InGameUIHandler._instance.IsInvoking("Call_LC"));
        }
        Counts(li, "0 0 0 0 0 0 0 0");
        li.Check_LC();
        Assert.Equal(GameManager.e_Gamestate.LC, GameManager._instance.m_GameState);
        Assert.True(InGameUIHandler._instance.IsInvoking("Call_LC"));
    }

    [Theory]
    [InlineData(TimerHandler.e_TimeFormat.SS, 82.5f, "23")]
    [InlineData(TimerHandler.e_TimeFormat.SS_MS, 82.5f, "23:50s")]
    [InlineData(TimerHandler.e_TimeFormat.MM_SS_MS, 82.5f, "01:23:50s")]
    [InlineData(TimerHandler.e_TimeFormat.Auto, 82.5f, "01:23:50s")]
    [InlineData(TimerHandler.e_TimeFormat.Auto, 8.5f, "09:50s")]
    public void Timer_text_formats(TimerHandler.e_TimeFormat format, float left, string text)
    {
        TimerHandler t = null;
        EngineHost.Build(() =>
        {
            t = new GameObject("TimerPanel").AddComponent<TimerHandler>();
            t.Text_Timer = new GameObject("Text_Timer").AddComponent<Text>();
        });
        t.m_TimeFormat = format;
        t.TimeInSec = left;
        t.TimerCanRun = true;
        Time.deltaTime = 0f;                         // shows the time left as set
        t.TimerDec();
        Assert.Equal(text, t.Text_Timer.text);
    }

    [Theory]
    [InlineData(-370f, -10f)]
    [InlineData(400f, 40f)]
    [InlineData(-730f, -20f)]                        // one wrap leaves -370, below the limit
    [InlineData(730f, 80f)]
    [InlineData(-360f, -20f)]                        // not wrapped
    [InlineData(10f, 10f)]
    public void ClampAngle_wraps_once_then_clamps(float angle, float expected)
    {
        // An angle beyond ±360 is shifted once by 360 and then clamped to [-20, 80], e.g. 730
        // gives 370, clamped to 80.
        Assert.Equal(expected, MouseOrbitImproved.ClampAngle(angle, -20f, 80f));
    }
}
