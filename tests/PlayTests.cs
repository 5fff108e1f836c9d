// Play in "GamePlay_Surface" (level 2) and "GamePlay_UnderWater" (level 1).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static StaticVariables.e_GameMode;

/// <summary>
/// Drives the surface and underwater gameplay scenes end to end through the GameTest helpers. Each
/// test loads a level with GoToLevel, feeds scripted input strings to Go, and asserts on
/// GameManager, Controls, Sound_Manager, TimerHandler and UI state. The small helpers read the game
/// state, read a UI image's fill, repeat a crocodile bite on the shark, and check that reaching a
/// target adds its score and shows the score popup. Several tests load level 2 and then level 1 in
/// one run, so the later asserts rely on the second load starting the counts afresh.
/// </summary>
public class PlayTests : GameTest
{
    static GameManager.e_Gamestate State { get { return GameManager._instance.m_GameState; } }
    /// <summary>
    /// Reads the named object's Image.fillAmount; the lookup fails if nothing by that name is found
    /// or it has no Image.
    /// </summary>
    static float Fill(string name) { return Find(name).GetComponent<Image>().fillAmount; }
    /// <summary>
    /// Each bite takes 15 health in these tests, as the 70 to 55 step in the hazards test shows, so
    /// seven bites from 100 go below zero.
    /// </summary>
    static void Bite(int times) { for (int i = 0; i < times; i++) Go("send Crocodile DamagetoPlayerShark"); }

    /// <summary>
    /// Reads the score before the move, so the check is on the exact gain; the target name is
    /// passed as the assert message to show which kind failed.
    /// </summary>
    static void Eats(string target, int score)
    {
        int before = GameManager._instance.mi_DamageScore;
        Go("goto " + target);
        Assert.Equal(before + score, GameManager._instance.mi_DamageScore);
        var popup = Text_Effect._instance.ClonedText;
        Assert.True(popup.activeInHierarchy, target);
        // The popup text is the bare number, e.g. a score of 100 must show "100".
        Assert.Equal("" + score, popup.GetComponent<Text>().text);
    }

    [Fact]
    public void Level_start_places_the_shark_and_lists_the_targets()
    {
        // The third argument picks the player shark, which the clone name then shows as shark 3.
        GoToLevel(Career, 2, 3);
        Assert.Equal("GamePlay_Surface", Scene);
        Assert.Equal("PlayerShark_3(Clone)", Shark.name);
        StartsAt(2);
        Assert.Equal(2, Level.GetComponentsInChildren<HumanBehaviorHandler>().Length);
        Assert.Equal(2, Level.GetComponentsInChildren<CrocodileBehaviorHandler>().Length);
        // Rows come in this fixed order, and the totals add up to the 8 below: 1+1+2+1+2+1.
        Assert.Equal(new[] { "Boats : 0 / 1", "Hunters : 0 / 1", "Peoples : 0 / 2", "Stars : 0 / 1", "Crocodiles : 0 / 2", "Deers : 0 / 1" }, Rows());
        Assert.Equal("0 / 8", Text("Text_TotalTargetCount"));
        Assert.False(Active("SurfaceHelp"));
        Assert.True(Active("Btn_Jump"));
        Assert.True(Sound_Manager._instance.Sound_PlayBG.isPlaying && Sound_Manager._instance.Sound_Surface.isPlaying);

        // Loading level 1 swaps to the underwater scene, whose list sums to the 5 below: 1+1+3.
        GoToLevel(Career, 1);
        Assert.Equal("GamePlay_UnderWater", Scene);
        StartsAt(1);
        Assert.Equal(new[] { "ScubaDivers : 0 / 1", "Stars : 0 / 1", "Fishes : 0 / 3" }, Rows());
        Assert.Equal("0 / 5", Text("Text_TotalTargetCount"));
        Assert.False(Active("Btn_Jump"));
        Assert.True(Sound_Manager._instance.Sound_UnderWater.isPlaying);
        Assert.True(Active("SurfaceHelp"));
        // Dismissing help records _iHelpDone = 1, which keeps SurfaceHelp hidden after the level
        // is left and replayed below.
        Go("click Btn_Help");
        Assert.False(Active("SurfaceHelp"));
        Assert.Equal(1, StaticVariables._iHelpDone);
        // Pause then retry fails the level, LFRetry leads to the Upgrade scene, and Play loads the
        // level again.
        Go("click Btn_Pause", "click Btn_PauseRetry", "wait 2.5", "click Btn_LFRetry", "wait 1", "click Btn_Play", "wait 1");
        Assert.Equal(GameManager.e_Gamestate.GamePlay, State);
        Assert.False(Active("SurfaceHelp"));
    }

    // The shark stands on the level's own start point, and only that level is active.
    static void StartsAt(int level)
    {
        // Level numbers are 1-based, so level 2 reads mt_LevelPos[1].
        Vector3 start = GameManager._instance.mt_LevelPos[level - 1].position, at = Shark.transform.position;
        // Only x and z are compared, so the shark's height may differ from the start point's.
        Assert.Equal(new Vector2(start.x, start.z), new Vector2(at.x, at.z));
        // The l && check skips destroyed entries; exactly one active entry, named Level_N, must
        // remain.
        Assert.Equal(new[] { "Level_" + level }, GameManager._instance.mlist_Levels.Where(l => l && l.gameObject.activeSelf).Select(l => l.name));
    }

    [Fact]
    public void Steering_thrusts_turns_orbits_jumps_and_dives()
    {
        GoToLevel(Career, 2);
        var orbit = GameManager._instance.scr_MouseOrbit;
        var cam = Camera.main.transform;
        // Full forward stick for 2 s must carry the shark past z = 3 at a speed between 3 and 4.5.
        Go("stick 0 1", "wait 2");
        Assert.True(Shark.transform.position.z > 3f);
        Assert.InRange(Shark.GetComponent<Rigidbody>().velocity.magnitude, 3f, 4.5f);
        // The camera trails the shark, staying at a lower z.
        Assert.True(cam.position.z < Shark.transform.position.z);
        float x = orbit.x, yaw = Shark.transform.eulerAngles.y;
        // A diagonal stick turns the shark and also swings the orbit camera by more than 10
        // degrees.
        Go("stick 1 1", "wait 1");
        Assert.True(orbit.x > x + 10f);
        Assert.NotEqual(yaw, Shark.transform.eulerAngles.y);
        Go("stick 0 0");
        x = orbit.x;
        // One finger dragging 100 pixels adds 112.5 to orbit.x, i.e. 1.125 per pixel.
        Go("drag 100 0");
        Assert.Equal(x + 112.5f, orbit.x, 1);
        // Two fingers each dragging 100 add 2 × 112.5 = 225 more, which gives 112.5 + 225 = 337.5
        // above the saved x.
        EngineHost.Drag(new Vector2(100, 0), 2);
        Assert.Equal(x + 337.5f, orbit.x, 1);       // two fingers, each counted once
        float y = Shark.transform.position.y;
        // The jump button must lift the shark more than 1 unit within 0.3 s, and the water splash
        // plays by the time it comes back down.
        Go("stick 0 1", "wait 0.5", "click Btn_Jump", "wait 0.3");
        Assert.True(Shark.transform.position.y > y + 1f);
        Go("wait 1.5");
        Assert.True(GameManager._instance.WaterSplash.isPlaying);
        Go("wait 1");
        y = Shark.transform.position.y;
        // The Space key gives the same jump as the button.
        Go("key Space", "wait 0.3");
        Assert.True(Shark.transform.position.y > y + 1f);
        Go("wait 2");
        y = Shark.transform.position.y;
        // Diving drops the shark 50 units (compared to 0 decimals), hides the dive button, sets
        // the underwater ambient and fog colours, and sets a far clip plane of 700.
        Go("click Btn_UnderWater");
        Assert.Equal(y - 50f, Shark.transform.position.y, 0);
        Assert.False(Active("Btn_UnderWater"));
        Assert.Equal(GameManager._instance.clr_UnderwtrSky, RenderSettings.ambientLight);
        Assert.Equal(GameManager._instance.clr_UnderwtrFog, RenderSettings.fogColor);
        Assert.Equal(700f, Camera.main.farClipPlane);
    }

    [Fact]
    public void Eating_scores_and_counts_every_kind_of_target()
    {
        GoToLevel(Career, 2);
        // People, boats, hunters, deer and crocodiles score 100, stars and tubes score 50, and
        // fish score 10.
        Eats("Char_", 100);
        Assert.True(Controls.mg_BloodEffect.activeSelf);
        Assert.True(Sound_Manager._instance.Sound_SharkEat.isPlaying);
        Assert.Equal("1 / 8", Text("Text_TotalTargetCount"));
        Eats("Boat_", 100);
        Eats("Hunter", 100);
        Eats("StarTrigger", 50);
        Eats("Deer", 100);
        // The tube scores but has no row and adds nothing to the target count.
        Eats("Tube", 50);
        Eats("Crocodile", 100);
        // One bite leaves the crocodile's bar at 40 of 60, checked to 2 decimals, so it survives
        // the first hit.
        Assert.Equal(40f / 60f, Fill("im_CrocHealth"), 2);
        // Moving away to Lookout and back lets the same crocodile be bitten again, and each return
        // scores another 100.
        Go("goto Lookout");
        Eats("Crocodile", 100);
        Go("goto Lookout");
        Eats("Crocodile", 100);
        // Three hits on one crocodile count it once, so 6 of the 8 targets are done: one of each
        // kind.
        Assert.Equal(new[] { "Boats : 1 / 1", "Hunters : 1 / 1", "Peoples : 1 / 2", "Stars : 1 / 1", "Crocodiles : 1 / 2", "Deers : 1 / 1" }, Rows());
        Assert.Equal("6 / 8", Text("Text_TotalTargetCount"));
        int score = GameManager._instance.mi_DamageScore;
        // The P key adds a flat 50 to the damage score.
        Go("key P");
        Assert.Equal(score + 50, GameManager._instance.mi_DamageScore);

        GoToLevel(Career, 1);
        Eats("ScubaDiver", 100);
        Eats("Fish_", 10);
        Assert.True(GameManager._instance.BloodSplash.isPlaying);
        Assert.Equal(new[] { "ScubaDivers : 1 / 1", "Stars : 0 / 1", "Fishes : 1 / 3" }, Rows());
    }

    [Fact]
    public void Hazards_shoot_blast_and_bite()
    {
        GoToLevel(Career, 2);
        // Near Lookout the shark is shot once within 1.1 s, for 15 damage, and once more within
        // the next 2 s.
        Go("goto Lookout", "wait 1.1");
        Assert.Equal(85f, Controls.mf_CurrentHeath);
        Assert.True(Active("Bullet(Clone)"));
        Go("wait 2");
        Assert.Equal(70f, Controls.mf_CurrentHeath);
        // At the level start nothing hits the shark for 4 s, so health stays at 70.
        Go("goto LevelStart_2", "wait 4");
        Assert.Equal(70f, Controls.mf_CurrentHeath);
        Bite(1);
        Assert.Equal(55f, Controls.mf_CurrentHeath);
        Assert.True(Active("im_Fade"));
        // The health bar fill is health / 100, e.g. 55 gives 0.55.
        Assert.Equal(0.55f, Fill("im_HealthBar"), 3);
        // The damage fade is a short flash that is gone within 0.2 s.
        Go("wait 0.2");
        Assert.False(Active("im_Fade"));

        GoToLevel(Career, 1);
        // Touching the bomb costs 15 health, plays the blast effect and sound, and the SeaMine is
        // gone within 0.6 s.
        Go("goto Bomb");
        Assert.Equal(85f, Controls.mf_CurrentHeath);
        Assert.True(Active("BlastEffect"));
        Assert.True(Sound_Manager._instance.Sound_BombBlast_UnderWater.isPlaying);
        Go("wait 0.6");
        Assert.Null(Find("SeaMine"));
    }

    [Fact]
    public void Level_complete_pays_rewards_and_unlocks_the_next_level()
    {
        GoToLevel(Career, 1);
        // These five moves clear all 5 targets of level 1: 1 scuba diver, 1 star and 3 fish.
        Go("goto ScubaDiver", "goto StarTrigger", "goto Fish_", "goto Fish_", "goto Fish_", "wait 1.9");
        Assert.Equal(GameManager.e_Gamestate.LC, State);
        // The state turns to LC right away, but the panel only appears between 1.9 s and 2.1 s.
        Assert.False(Active("LevelComplete"));
        Go("wait 0.2");
        Assert.True(Active("LevelComplete"));
        Go("wait 2.5");
        // Level reward is 150 × level 1, and the damage reward is the eaten score: 100 + 50 + 3 ×
        // 10 = 180.
        Assert.Equal("150", Text("Text_LevelReward"));
        Assert.Equal("180", Text("Text_DamageReward"));
        int time = int.Parse(Text("Text_TimerReward"));
        Assert.InRange(time, 25, 34);
        // Total is 150 + 180 + time reward, and the coins start at 0, so they end equal to it.
        Assert.Equal("" + (330 + time), Text("Text_TotalReward"));
        Assert.Equal(330 + time, StaticVariables.mi_TotalCoins);
        Assert.Equal(2, StaticVariables.mi_UnlockedLevelsCr);
    }

    [Fact]
    public void Timer_Attack_counts_down_after_help_then_offers_revive()
    {
        GoToLevel(TimerAttack, 1);
        Assert.True(Active("TimerPanel"));
        Go("wait 1");
        // The clock still shows 60 s after 1 s, so it does not run before help is dismissed.
        Assert.Equal(60f, TimerHandler._instance.TimeInSec);
        Go("click Btn_Help", "wait 10.5");
        // After 10.5 s of counting, 49.5 s are left, and the text shows 00:50.
        Assert.Equal("00:50", Text("Text_Timer"));
        Go("wait 50");
        Assert.True(Active("Revive"));
        Assert.Equal(GameManager.e_Gamestate.Revive, State);
        // Reviving in Timer Attack restarts the clock at 30 s (allowing 0.1 s of count) and sets
        // full health.
        Go("click ResumeGame", "wait 0.1");
        Assert.Equal(GameManager.e_Gamestate.GamePlay, State);
        Assert.InRange(TimerHandler._instance.TimeInSec, 29.8f, 30f);
        Assert.Equal(100f, Controls.mf_CurrentHeath);
        Go("wait 30");
        Assert.Equal(GameManager.e_Gamestate.Revive, State);
        // When the second revive offer is left alone, the level fails within 6 s.
        Go("wait 6");
        Assert.True(Active("LevelFailed"));
        Assert.Equal(GameManager.e_Gamestate.LF, State);
    }

    [Fact]
    public void Revive_by_video_or_keys_else_the_level_fails()
    {
        GoToLevel(Career, 2);
        // Seven bites of 15 come to 105, more than full health, which opens the revive offer.
        Bite(7);
        Assert.True(Active("Revive"));
        Assert.Equal(GameManager.e_Gamestate.Revive, State);
        Go("wait 2");
        // After 2 s the revive fill lies between 0.3 and 0.45.
        Assert.InRange(Fill("im_ReviveFill"), 0.3f, 0.45f);
        Go("click ResumeGame", "wait 0.1");
        Assert.True(Logged("Reward Video watched"));
        Assert.Equal(GameManager.e_Gamestate.GamePlay, State);
        // The video revive sets health to 50, which the bar shows as 0.5.
        Assert.Equal(50f, Controls.mf_CurrentHeath);
        Assert.Equal(0.5f, Fill("im_HealthBar"));
        // Four bites of 15 come to 60, more than the 50 left, so the offer opens again.
        Bite(4);
        Assert.Equal(GameManager.e_Gamestate.Revive, State);
        // Key H revives without the video and also sets health to 50.
        Go("key H");
        Assert.Equal(GameManager.e_Gamestate.GamePlay, State);
        Assert.Equal(50f, Controls.mf_CurrentHeath);
        // Key T sets the timer to 30 s.
        Go("key T");
        Assert.Equal(30f, TimerHandler._instance.TimeInSec);
        Bite(4);
        // This time no revive is taken, so the level fails within 6 s.
        Go("wait 6");
        Assert.True(Active("LevelFailed"));
        Assert.Equal(GameManager.e_Gamestate.LF, State);
    }

    [Fact]
    public void Level_failed_pays_and_leads_to_upgrade_menu_or_level_list()
    {
        GoToLevel(Career, 2);
        // Eating one person scores 100 before the retry fails the level.
        Go("goto Char_", "click Btn_Pause", "click Btn_PauseRetry", "wait 2.5");
        Assert.True(Active("LevelFailed"));
        Assert.Equal("50", Text("Text_LFLevelReward"));
        // On failure the level reward is 50, and the total adds the 100 damage score: 150.
        Assert.Equal("150", Text("Text_LFTotalReward"));
        Assert.Equal(150, StaticVariables.mi_TotalCoins);
        Go("click Btn_LFRetry", "wait 1");
        Assert.Equal("Upgrade", Scene);
        // A retry from the pause menu after replay, followed by Home, returns to the main menu
        // page.
        Go("click Btn_Play", "wait 1", "click Btn_Pause", "click Btn_PauseRetry", "wait 1", "click Btn_Home", "wait 1");
        Assert.Equal("0_Menu", Scene);
        Assert.Equal("Main menu", Text("Text_Page"));
        Go("click Btn_Play", "click Btn_Career", "click LevelC_1", "wait 1.5", "click Btn_Play", "wait 1");
        Go("goto ScubaDiver", "goto StarTrigger", "goto Fish_", "goto Fish_", "goto Fish_", "wait 3");
        // Next after level complete goes to the menu on the Career list with the main page hidden.
        Go("click Btn_Next", "wait 1");
        Assert.Equal("0_Menu", Scene);
        Assert.Equal("Career", Text("Text_Page"));
        Assert.False(Active("MainPage"));
    }

    [Fact]
    public void Pause_stops_time_resume_restarts_retry_fails()
    {
        GoToLevel(Career, 2);
        Go("stick 0 1", "wait 1", "click Btn_Pause");
        // Pausing sets timeScale to 0, so the shark stays put through the 1 s wait even while the
        // stick is held.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("Pause"));
        var at = Shark.transform.position;
        Go("wait 1");
        Assert.Equal(at, Shark.transform.position);
        Go("click Btn_Resume", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("Pause"));
        Assert.NotEqual(at, Shark.transform.position);
        // Retry from pause puts timeScale back to 1 before the level-failed screen shows.
        Go("click Btn_Pause", "click Btn_PauseRetry");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("LevelFailed"));
        Assert.Equal(GameManager.e_Gamestate.LF, State);
    }

    [Fact]
    public void Targets_panel_slides_open_and_shut()
    {
        GoToLevel(Career, 2);
        var panel = Find("TargetsPanel").transform;
        // Each click slides the panel over 0.6 s between x = -617 (arrow ">") and x = -403 (arrow
        // "<").
        Go("click Btn_TargetsOpen", "wait 0.6");
        Assert.Equal(-617f, panel.localPosition.x, 1);
        Assert.Equal(">", Text("Text_TargetPlacementInfo"));
        Go("click Btn_TargetsOpen", "wait 0.6");
        Assert.Equal(-403f, panel.localPosition.x, 1);
        Assert.Equal("<", Text("Text_TargetPlacementInfo"));
    }

    [Fact]
    public void Life_in_the_level_moves_and_in_game_buttons_reach_stand_ins()
    {
        GoToLevel(Career, 2);
        // Single requires exactly one swimming human, one attacking crocodile and one
        // non-attacking one; any other count throws.
        var swimmer = Level.GetComponentsInChildren<HumanBehaviorHandler>().Single(h => h.m_HumanState == HumanBehaviorHandler.e_HumanState.Swim).transform;
        var boat = Level.GetComponentInChildren<BoatHandler>().transform;
        var crocs = Level.GetComponentsInChildren<CrocodileBehaviorHandler>();
        Transform croc = crocs.Single(c => c._isAttack).transform, roamer = crocs.Single(c => !c._isAttack).transform;
        Vector3 s = swimmer.position, b = boat.position, r = roamer.position;
        float d = Vector3.Distance(croc.position, Shark.transform.position);
        Go("wait 3");
        Assert.True(Vector3.Distance(s, swimmer.position) > 1f);
        Assert.True(Vector3.Distance(b, boat.position) > 1f);
        // The attacking crocodile must close more than 5 units on the shark within 3 s.
        Assert.True(Vector3.Distance(croc.position, Shark.transform.position) < d - 5f);
        Assert.True(Vector3.Distance(r, roamer.position) > 1f);
        Go("click Btn_FreeCash", "click Btn_FShare", "click Btn_MG");
        // Free cash leaves the coin total at 1000.
        Assert.Equal(1000, StaticVariables.mi_TotalCoins);
        Assert.True(Logged("would share on Facebook"));
        Assert.True(Logged("would show More Games"));

        GoToLevel(Career, 1);
        var school = Find("School").transform;
        var diver = Level.GetComponentInChildren<ScubaDiver>().transform;
        Vector3 f = school.position, v = diver.position;
        Go("wait 3");
        Assert.True(Vector3.Distance(f, school.position) > 1f);
        Assert.True(Vector3.Distance(v, diver.position) > 1f);
    }
}
