// The scenes, built in code with blank placeholder content: just the objects, components, names and
// wiring that the scripts look up. Buttons are named after the strings they send.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Example
{
    public static partial class Game
    {
        /// <summary>
        /// Builds every scene in code. Register gives EngineHost the prefab builder and one builder
        /// per scene name; each builder creates the objects, components and references that the
        /// game's scripts look up. The helpers below make names, Images, Buttons and empty lists
        /// come out the way those scripts expect. Menu and Upgrade make canvas pages whose buttons
        /// call a handler with their own names; GamePlay builds the camera, effects, HUD and
        /// fifteen level slots, and Level fills each level's spawn points. UnderwaterLevels lists
        /// the levels that exist only in the underwater scene; the rest exist only on the surface.
        /// </summary>
        static readonly int[] UnderwaterLevels = { 1, 3, 6, 7, 9, 11, 13, 15 };

        static void Register()
        {
            EngineHost.PrefabBuilder = Prefab;
            EngineHost.RegisterScene("LoadingScene", () => { Obj("Loading").AddComponent<LoadingHandler>(); Txt("Text_Loading", null, "Loading..."); });
            EngineHost.RegisterScene("0_Menu", Menu);
            EngineHost.RegisterScene("Upgrade", Upgrade);
            // Both gameplay scenes share one builder, and the flag picks the water height, the
            // level set and the surface-only parts.
            EngineHost.RegisterScene("GamePlay_Surface", () => GamePlay(true));
            EngineHost.RegisterScene("GamePlay_UnderWater", () => GamePlay(false));
        }

        // ---------- helpers ----------
        static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var g = new GameObject(name);
            // worldPositionStays false makes the given values local to the parent, as the
            // five-argument Obj relies on.
            if (parent) g.transform.SetParent(parent, false);
            if (!active) g.SetActive(false);
            return g;
        }

        static GameObject Obj(string name, Transform parent, float x, float y, float z)
        {
            var g = Obj(name, parent);
            g.transform.localPosition = new Vector3(x, y, z);
            return g;
        }

        static Text Txt(string name, Transform parent, string text)
        {
            var t = Obj(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        // Texts named after the component's fields, set into them.
        static void Txts(Component c, Transform parent, string text, params string[] fields)
        {
            // Each name must be a public field of c's type that holds a Text. GetField returns
            // null for any other name, and SetValue then throws. Every Text gets the same starting
            // string.
            foreach (var f in fields) c.GetType().GetField(f).SetValue(c, Txt(f, parent, text));
        }

        static Image Img(string name, Transform parent, float fill = 1f)
        {
            var i = Obj(name, parent).AddComponent<Image>();
            i.sprite = new Sprite();
            i.fillAmount = fill;
            return i;
        }

        static GameObject Btn(string name, Transform parent, System.Action onClick)
        {
            var g = Img(name, parent).gameObject;
            var b = g.AddComponent<Button>();
            // A null action gives a plain button whose only effect comes from components added to
            // it afterwards.
            if (onClick != null) b.onClick.AddListener(onClick);
            return g;
        }

        // Buttons that send their own name to a handler such as OnBtnClick.
        static GameObject[] Btns(Transform parent, System.Action<string> handler, params string[] names)
        {
            var list = new GameObject[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // n is copied inside the loop before the lambda captures it. A lambda over
                // names[i] would read i after the loop ended, at names.Length.
                string n = names[i];
                list[i] = Btn(n, parent, () => handler(n));
            }
            return list;
        }

        static GameObject Page(string name, Transform parent, string title, bool active)
        {
            var g = Obj(name, parent);
            g.AddComponent<PageAnimHandler>();
            Txt("Text_Page", g.transform, title);
            // The page is built while active and only then set to the requested state, so
            // PageAnimHandler and the title Text are added to an active object.
            g.SetActive(active);
            return g;
        }

        static GameObject Group(string name, Transform parent)
        {
            var g = Obj(name, parent, false);
            // Groups start inactive and fully transparent; once active and visible, Show prints
            // "Store: alpha 0.00".
            g.AddComponent<CanvasGroup>().alpha = 0f;
            return g;
        }

        // As a scene file would: the component's serialized lists start empty, not null.
        static T Add<T>(GameObject g) where T : Component
        {
            var c = g.AddComponent<T>();
            // Only public instance List<T> fields that are still null after AddComponent get a new
            // empty list; fields the component filled itself are left alone, and arrays stay null.
            // GamePlay calls Add on GameManager's lists straight after.
            foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.GetValue(c) == null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, System.Activator.CreateInstance(f.FieldType));
            return c;
        }

        static List<Sprite> Sprites()
        {
            var l = new List<Sprite>();
            // Fifteen sprites, one for each level in a mode's list.
            for (int i = 0; i < 15; i++) l.Add(new Sprite());
            return l;
        }

        static Transform Canvas(string name)
        {
            var c = Obj(name);
            c.AddComponent<GraphicRaycaster>();
            // Each canvas gets its own GraphicRaycaster and an EventSystem child; GamePlay hands
            // both to MouseOrbitImproved.
            Obj("EventSystem", c.transform).AddComponent<EventSystem>();
            return c.transform;
        }

        static void Coins(Transform parent)
        {
            var t = Txt("Text_Coins", parent, "");
            // The coin Text starts empty and is handed to UpdateCoinCount.
            t.gameObject.AddComponent<UpdateCoinCount>()._CoinText = t;
        }

        // A button that stands for a purchase asks the store, as the scripts' own calls do.
        static GameObject BuyBtn(string name, Transform parent, int item)
        {
            // AdManager.instance is read when the button is clicked, not when it is built, so the
            // lasting AdManager from Start receives every purchase.
            return Btn(name, parent, () => AdManager.instance.BuyItem(item, true, null));
        }

        // ---------- "0_Menu" ----------
        static void Menu()
        {
            var ui = Canvas("MenuCanvas");
            // Add gives MenuHandler and LevelSelectionHandler empty lists in place of null list
            // fields.
            var menu = Add<MenuHandler>(Obj("MenuHandler"));
            var sel = Add<LevelSelectionHandler>(Obj("LevelSelection"));
            Coins(ui);
            // Named buttons reach MenuHandler.OnBtnClick with their own name as the argument.
            System.Action<string> click = menu.OnBtnClick;
            // Collects the three Btn_UALevels buttons, one on the main page and one in each level
            // list, for mg_BtnUAlvls.
            var ual = new List<GameObject>();
            menu.spr_Sel = new Sprite();
            menu.spr_Desel = new Sprite();

            // Every menu page starts inactive, like the level lists and the popup further down.
            var main = Page("MainPage", ui, "Main menu", false).transform;
            Btn("Btn_Play", main, () => click("Btn_Play")).AddComponent<UIButtonClickAnimation>();
            Btn("Btn_Settings", Obj("SettingsFrame", main).transform, () => click("Btn_Settings")).AddComponent<ButtonClickEffect>();
            Btn("Btn_StoreM", main, () => click("Btn_StoreM")).AddComponent<ButtonClickAnimation>();
            Btns(main, click, "Btn_MG", "Btn_LB", "Btn_Ach", "Btn_FreeCash");
            menu.mg_BtnNoads = BuyBtn("Btn_NoAds", main, 0);
            ual.Add(Btn("Btn_UALevels", main, () => menu.Call_UALPoup(true)));

            var settings = Page("SettingsPage", ui, "Settings", false).transform;
            var sound = Btn("Btn_Sound", settings, () => click("Btn_Sound")).transform;
            menu.Text_SoundOn = Txt("Text_SoundOn", sound, "Sound On").gameObject;
            menu.Text_SoundOff = Txt("Text_SoundOff", sound, "Sound Off").gameObject;
            Btns(settings, click, "Btn_SetBack");

            var storePage = Page("StorePage", ui, "Store", false).transform;
            // Btn_SetBack exists on the settings, store and mode pages. Do's exact-name click
            // takes the first active one, so with one page open only that page's copy can match.
            var tabs = Btns(storePage, click, "Btn_Store", "Btn_Packs", "Btn_SetBack");
            menu.mg_BtnStore = tabs[0];
            menu.mg_BtnPacks = tabs[1];
            menu.mg_Store = Group("Store", storePage);
            var items = new List<GameObject>();
            // Btn_Coins1 to Btn_Coins3 go into StoreBtnHighlight's list in that order.
            for (int i = 1; i <= 3; i++) items.Add(BuyBtn("Btn_Coins" + i, menu.mg_Store.transform, 10 + i));
            menu.mg_Store.AddComponent<StoreBtnHighlight>().mlist_Btns = items;
            sel.mg_BtnStoreUnlockUp = BuyBtn("Btn_StoreUnlockUp", menu.mg_Store.transform, 1);
            sel.mg_BtnUnlockAll = BuyBtn("Btn_UnlockAll", menu.mg_Store.transform, 3);
            menu.mg_Packs = Group("Packs", storePage);
            Txt("Text_Packs", menu.mg_Packs.transform, "Starter pack");

            var mode = Page("ModePage", ui, "Choose a mode", false).transform;
            Btns(mode, click, "Btn_Career", "Btn_Timer", "Btn_SetBack");
            // mg_UIObjs order is main, settings, store, mode.
            menu.mg_UIObjs = new[] { main.gameObject, settings.gameObject, storePage.gameObject, mode.gameObject };

            // Levels returns each mode's panel and fills LevelSelectionHandler's scroll rect,
            // content and scrollbar for that mode through out parameters.
            menu.mg_LvlSelC = Levels("C", "Career", ui, click, ual, out sel._scrRectC, out sel._contentC, out sel._scrollCareer);
            menu.mg_LvlSelT = Levels("T", "Timer Attack", ui, click, ual, out sel._scrRectT, out sel._contentT, out sel._scrollTimer);
            sel.mlist_sprLC = Sprites(); sel.mlist_sprULC = Sprites();
            sel.mlist_sprLT = Sprites(); sel.mlist_sprULT = Sprites();
            for (int i = 0; i < 15; i++)
            {
                // Child 0 of each level item is its Icon Image, which gets the mode's sprite for
                // that level, so sprite i belongs to level i + 1. The ULC and ULT lists are not
                // assigned to any Image here.
                sel._contentC.GetChild(i).GetChild(0).GetComponent<Image>().sprite = sel.mlist_sprLC[i];
                sel._contentT.GetChild(i).GetChild(0).GetComponent<Image>().sprite = sel.mlist_sprLT[i];
            }

            menu.mg_UALPopup = Obj("UALPopup", ui, false);
            Txt("Text_UAL", menu.mg_UALPopup.transform, "Unlock all levels?");
            BuyBtn("Btn_UALBuy", menu.mg_UALPopup.transform, 2);
            Btn("Btn_UALClose", menu.mg_UALPopup.transform, () => menu.Call_UALPoup(false));
            // ToArray runs after both Levels calls, so all three Btn_UALevels are in it.
            menu.mg_BtnUAlvls = ual.ToArray();

            Obj("SharkModel", null, 0, 0, 10).AddComponent<RotateObject>().RoteationSpeed = 30f;
            var model = Obj("PresentationModel", null, 0, -2, 10);
            // A yaw of 180 turns the model's forward to -z, facing back toward the origin from z
            // 10.
            model.transform.rotation = Quaternion.Euler(0, 180, 0);
            model.AddComponent<Presentation>();
        }

        // A mode's level list: 15 items, each with its level Image (child 0), a frame, the lock Image
        // (child 2) and a holder of its number Text (child 3).
        static GameObject Levels(string m, string title, Transform ui, System.Action<string> click, List<GameObject> ual,
            out ScrollRect rect, out Transform content, out Scrollbar bar)
        {
            // The panel is named LevelSelC or LevelSelT after the mode letter and starts inactive.
            var panel = Obj("LevelSel" + m, ui, false);
            Txt("Text_Page", panel.transform, title);
            Btns(panel.transform, click, "Btn_LSBack");
            // MenuHandler._instance is looked up at click time, like
            // LevelSelectionHandler._instance for the level buttons.
            ual.Add(Btn("Btn_UALevels", panel.transform, () => MenuHandler._instance.Call_UALPoup(true)));
            rect = Obj("Scroll" + m, panel.transform).AddComponent<ScrollRect>();
            content = Obj("Content" + m, rect.transform).transform;
            bar = Obj("Scrollbar" + m, panel.transform).AddComponent<Scrollbar>();
            // Items become children 0 to 14 of content in level order. Inside each item the order
            // Icon, Frame, lock, Number must stay, because Menu reads child 0 by index.
            for (int i = 1; i <= 15; i++)
            {
                // n copies i so each button selects its own level, from 1 to 15. Names follow one
                // scheme, such as LevelC_3, im_LockC_3 and Text_LevelC_3; the lock's "im_" name
                // makes Show print its fill.
                int n = i;
                var item = Btn("Level" + m + "_" + i, content, () => LevelSelectionHandler._instance.Select_Level(n)).transform;
                Img("Icon", item).color = Color.gray;
                Obj("Frame", item);
                Img("im_Lock" + m + "_" + i, item);
                Txt("Text_Level" + m + "_" + i, Obj("Number", item).transform, "");
            }
            return panel;
        }

        // ---------- "Upgrade" ----------
        static void Upgrade()
        {
            var ui = Canvas("UpgradeCanvas");
            Coins(ui);
            var up = Obj("UpgradeManager").AddComponent<UpgradeManager>();
            System.Action<string> click = up.OnBtnClick;
            var page = Page("SharkPage", ui, "Choose your shark", true).transform;
            var store = Page("StorePage", ui, "Store", true).transform;
            // The store page is active but scaled to zero. Visible treats it as hidden, and Do
            // refuses clicks on it until it is scaled up or carries an iTween.
            store.localScale = Vector3.zero;
            up.mg_UIObjs = new[] { page.gameObject, store.gameObject };

            // Four empty Texts named after UpgradeManager's fields of the same names are stored in
            // those fields.
            Txts(up, page, "", "Text_SharkName", "Text_SwimSpeed", "Text_KillPower", "Text_ImmunityPower");
            var b = Btns(page, click, "Btn_Play", "Btn_NextUpgrade", "Btn_PrevUpgrade", "Btn_Buy", "Btn_Youtube", "Btn_Back", "Btn_StoreM");
            // Btns keeps the order of its names, so b[0] to b[4] are Play, Next, Prev, Buy and the
            // fifth button.
            up.mg_BtnPlay = b[0]; up.mg_BtnNextS = b[1]; up.mg_BtnPrevS = b[2]; up.mg_BtnBuy = b[3]; up.mg_BtnYoutube = b[4];
            // The cost Text sits inside Btn_Buy.
            up.Text_SharkCost = Txt("Text_SharkCost", b[3].transform, "");
            up.mg_BtnUnlockAllUpgrades = new[] { BuyBtn("Btn_UnlockAllUpgrades", page, 1) };
            up.mg_WarnPanel = Obj("WarnPanel", page, false);
            up.Text_Warnmsg = Txt("Text_Warnmsg", up.mg_WarnPanel.transform, "This shark is locked");

            var tabs = Btns(store, click, "Btn_Store", "Btn_Packs", "Btn_BackStore");
            up.mg_BtnStore = tabs[0];
            up.mg_BtnPacks = tabs[1];
            up.mg_Store = Group("Store", store);
            up.mg_BtnStoreUnlockUp = BuyBtn("Btn_StoreUnlockUp", up.mg_Store.transform, 1);
            up.mg_BtnStoreUnlockLvl = BuyBtn("Btn_StoreUnlockLvl", up.mg_Store.transform, 2);
            up.mg_BtnUnlockAll = BuyBtn("Btn_UnlockAll", up.mg_Store.transform, 3);
            up.mg_Packs = Group("Packs", store);
            Txt("Text_Packs", up.mg_Packs.transform, "Starter pack");
            up.mg_BtnNoads = BuyBtn("Btn_NoAds", store, 0);
            up.spr_Sel = new Sprite();
            up.spr_Desel = new Sprite();

            var models = Obj("Sharks").transform;
            up.mg_Sharks = new GameObject[15]; up.ms_SharkNames = new string[15]; up.mi_SharkCost = new int[15];
            up.mf_SwimSpeed = new float[15]; up.mf_KillPower = new float[15]; up.mf_ImmunityPower = new float[15];
            // For shark i counted from 0: shark 3 (i = 2) has swim speed 40, kill power 35,
            // immunity 30 and costs 2000; the first shark costs 0. Each model is named SharkModel_
            // plus i + 1.
            for (int i = 0; i < 15; i++)
            {
                up.mg_Sharks[i] = Obj("SharkModel_" + (i + 1), models, 70, 0, 0);
                up.ms_SharkNames[i] = "Shark " + (i + 1);
                up.mf_SwimSpeed[i] = 30 + 5 * i;
                up.mf_KillPower[i] = 25 + 5 * i;
                up.mf_ImmunityPower[i] = 20 + 5 * i;
                up.mi_SharkCost[i] = 1000 * i;
            }
        }

        // ---------- "GamePlay_Surface" and "GamePlay_UnderWater" ----------
        static void GamePlay(bool surface)
        {
            // The underwater scene sits 20 below the surface, so the camera starts 5 above
            // whichever height is in use.
            float y = surface ? 0f : -20f;
            var gm = Add<GameManager>(Obj("GameManager"));
            var cam = Obj("Main Camera", null, 0, y + 5, -10);
            // Camera.main finds the camera by this tag, and Show uses it for the camera line.
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            gm.scr_MouseOrbit = cam.AddComponent<MouseOrbitImproved>();
            cam.AddComponent<CameraRenderingScript>();
            var ui = Canvas("GameCanvas");
            gm.scr_MouseOrbit._Raycaster = ui.GetComponent<GraphicRaycaster>();
            gm.scr_MouseOrbit._Eventsystemref = ui.GetComponentInChildren<EventSystem>();

            gm.mg_Envi = Obj("Environment");
            if (surface)
            {
                // Only the surface scene has the water collider. It is a 4000 x 2 x 4000 box
                // centred at y -1, so its top face is at y 0.
                var water = Obj("Collider_Water", gm.mg_Envi.transform);
                water.layer = 31;
                var box = water.AddComponent<BoxCollider>();
                box.size = new Vector3(4000, 2, 4000);
                box.center = new Vector3(0, -1, 0);
                gm.Collider_Water = box;
            }
            foreach (var f in typeof(GameManager).GetFields())      // WaterSplash, BloodSplash, WaterBubbles, StartEffect, RippleEffect
                if (f.FieldType == typeof(ParticleSystem)) f.SetValue(gm, Obj(f.Name).AddComponent<ParticleSystem>());
            gm.scr_Map = Obj("MiniMap").AddComponent<MapCanvasController>();
            gm.clr_UnderwtrSky = new Color(0.1f, 0.3f, 0.45f, 1f);
            gm.clr_UnderwtrFog = new Color(0.05f, 0.25f, 0.4f, 1f);

            // Each level has its own start, 100 apart, and its content stands around it.
            var levels = Obj("Levels").transform;
            for (int i = 1; i <= 15; i++)
            {
                // LevelStart_i is placed at x 100 * i, so level 3 starts at (300, 1, 0) on the
                // surface or (300, -20, 0) under water. Starts are made for all 15 levels in both
                // scenes.
                gm.mt_LevelPos.Add(Obj("LevelStart_" + i, null, 100 * i, surface ? 1 : y, 0).transform);
                bool under = System.Array.IndexOf(UnderwaterLevels, i) >= 0;
                // mlist_Levels keeps one slot per level, so index i - 1 is level i. A slot is null
                // when its level belongs to the other scene: level 1 is null on the surface and
                // built under water.
                gm.mlist_Levels.Add(under == surface ? null : Level(i, levels, surface, y));
            }

            // The Joystick name is what Do's stick command looks up.
            gm.scr_Joystick = Img("Joystick", ui).gameObject.AddComponent<Virtualjoystick>();
            var h = Obj("InGameUI", ui).AddComponent<InGameUIHandler>();
            // Named HUD and panel buttons reach InGameUIHandler.On_BtnClick with their own name as
            // the argument.
            System.Action<string> click = h.On_BtnClick;

            var hud = Obj("HUD", ui).transform;
            h.im_HealthBar = Img("im_HealthBar", hud);
            Btn("Btn_Pause", hud, () => h.Call_Pause(true));
            h.mg_BtnJump = Btns(hud, click, "Btn_Jump")[0];
            // Btn_UnderWater exists only on the surface; under water mg_BtnUnderWater is left
            // unset.
            if (surface) h.mg_BtnUnderWater = Btns(hud, click, "Btn_UnderWater")[0];
            Btns(hud, click, "Btn_FreeCash", "Btn_FShare", "Btn_MG");

            var targets = Obj("TargetsPanel", ui, -403, 0, 0).transform;
            h.mg_TargetsObj = targets.gameObject;
            Txts(h, targets, "", "Text_TotalTargetCount");
            // The "<" Text sits inside Btn_TargetsOpen and is also kept as
            // Text_TargetPlacementInfo.
            h.Text_TargetPlacementInfo = Txt("Text_TargetPlacementInfo", Btns(targets, click, "Btn_TargetsOpen")[0].transform, "<");
            h.mg_TargetObjs = new GameObject[8];
            h.Text_TaragetNames = new Text[8];
            h.Text_TargetCounts = new Text[8];
            // Three parallel arrays of 8: row j holds a name Text and a count Text, with j + 1 in
            // their names, and every row starts inactive.
            for (int j = 0; j < 8; j++)
            {
                var row = h.mg_TargetObjs[j] = Obj("TargetRow_" + (j + 1), targets, false);
                h.Text_TaragetNames[j] = Txt("Text_TaragetNames_" + (j + 1), row.transform, "");
                h.Text_TargetCounts[j] = Txt("Text_TargetCounts_" + (j + 1), row.transform, "");
            }

            h.mg_TimerPanel = Obj("TimerPanel", ui);
            var timer = h.mg_TimerPanel.AddComponent<TimerHandler>();
            timer.m_TimeType = TimerHandler.e_TimeType.Decrement;
            timer.m_TimeFormat = TimerHandler.e_TimeFormat.MM_SS;
            // The starting text matches the 60 that Level gives every LevelInfo as mf_LevelTime.
            timer.Text_Timer = Txt("Text_Timer", h.mg_TimerPanel.transform, "01:00");

            h.mg_SurfaceHelp = Obj("SurfaceHelp", ui, false);
            Txt("Text_Help", h.mg_SurfaceHelp.transform, "Steer with the joystick and eat every target");
            Btns(h.mg_SurfaceHelp.transform, click, "Btn_Help");
            h.mg_UnderWaterHelp = Obj("UnderWaterHelp", ui, false);
            Txt("Text_HelpU", h.mg_UnderWaterHelp.transform, "Swim under water and eat every target");
            Btns(h.mg_UnderWaterHelp.transform, click, "Btn_HelpU");

            h.mg_Pause = Page("Pause", ui, "Paused", false);
            Btn("Btn_Resume", h.mg_Pause.transform, () => h.Call_Pause(false));
            // Btn_Home is built on the pause, complete and failed pages; an exact-name click takes
            // the first active one.
            Btns(h.mg_Pause.transform, click, "Btn_PauseRetry", "Btn_Home");

            h.mg_ReviveObj = Page("Revive", ui, "Revive?", false);
            // The revive fill starts empty, and Txts sets Text_Count to "5".
            h.im_ReviveFill = Img("im_ReviveFill", h.mg_ReviveObj.transform, 0f);
            Txts(h, h.mg_ReviveObj.transform, "5", "Text_Count");
            Btns(h.mg_ReviveObj.transform, click, "ResumeGame");

            var lc = Page("LevelComplete", ui, "Level complete", false).transform;
            // Obj_LC and Obj_LF take the PageAnimHandler that Page added to each result page.
            h.Obj_LC = lc.GetComponent<PageAnimHandler>();
            Txts(h, lc, "0", "Text_LevelReward", "Text_TimerReward", "Text_DamageReward", "Text_TotalReward");
            Btns(lc, click, "Btn_Next", "Btn_Home");

            var lf = Page("LevelFailed", ui, "Level failed", false).transform;
            h.Obj_LF = lf.GetComponent<PageAnimHandler>();
            Txts(h, lf, "0", "Text_LFLevelReward", "Text_LFTimerReward", "Text_LFDamageReward", "Text_LFTotalReward");
            Btns(lf, click, "Btn_LFRetry", "Btn_Home");

            var effect = Obj("TextEffect", ui).AddComponent<Text_Effect>();
            effect.GameCanvas = ui.gameObject;
            effect.MainText = Txt("Text_Score", ui, "0").gameObject;
            effect.MainText.SetActive(false);
            var fade = Obj("FadeInOut", ui).AddComponent<FadeInOut>();
            fade.im_Fade = Img("im_Fade", fade.transform);
            fade.im_Fade.color = new Color(1f, 0f, 0f, 0.5f);
            // The fade Image is half-transparent red and starts inactive.
            fade.im_Fade.gameObject.SetActive(false);
        }

        // A level: spawn points grouped under the LevelInfo's target holders (LevelInfo counts the
        // holders' children; CreateObjs puts what it spawns under the level).
        static LevelInfo Level(int n, Transform parent, bool surface, float y)
        {
            // Level_n stands at x 100 * n under Levels, which sits at the origin, so it shares its
            // LevelStart's x and its spawns at ±40 lie around that start.
            var li = Add<LevelInfo>(Obj("Level_" + n, parent, 100 * n, 0, 0));
            li.mf_LevelTime = 60f;
            var t = li.transform;
            if (surface)
            {
                li.mg_HumansObj = Obj("people", t);
                // Two people spawns share one holder, one swimming and one idle.
                Spawn(li.mg_HumansObj, CreateObjs.e_ObjectType.Peoples, 40, y, 0).m_PeopleBehaviorState = CreateObjs.e_PeopleBehaviorState.Swim;
                Spawn(li.mg_HumansObj, CreateObjs.e_ObjectType.Peoples, 0, y, 40).m_PeopleBehaviorState = CreateObjs.e_PeopleBehaviorState.Idle;
                // The holder is stored in LevelInfo and passed to Spawn in the same expression.
                Spawn(li.mg_BoatsObj = Obj("boats", t), CreateObjs.e_ObjectType.Boats, -40, y, 0);
                Spawn(li.mg_HunterObj = Obj("hunters", t), CreateObjs.e_ObjectType.Hunters, 0, y, -40);
                Spawn(li.mg_StarsObj = Obj("stars", t), CreateObjs.e_ObjectType.Stars, 40, y, 40);
                // Only the first crocodile spawn attacks.
                Spawn(li.mg_CrocodileObj = Obj("crocodiles", t), CreateObjs.e_ObjectType.Crocodile, -40, y, -40).Is_Attack = true;
                Spawn(li.mg_CrocodileObj, CreateObjs.e_ObjectType.Crocodile, -20, y, -60);     // Is_Attack false: it roams
                Spawn(li.mg_DeersObj = Obj("deers", t), CreateObjs.e_ObjectType.Deer, -40, y, 40);
                var tube = Obj("Tube", t, 40, y, -40);
                tube.AddComponent<Animator>();
                // The Tube has a body and collider but no script of its own.
                tube.AddComponent<Rigidbody>().useGravity = false;
                tube.AddComponent<SphereCollider>().radius = 1f;
                Obj("Lookout", t, 0, y, -60);   // within the hunter's range, away from the rest
            }
            else
            {
                Spawn(li.mg_ScubaObj = Obj("scubas", t), CreateObjs.e_ObjectType.Scuba, 40, y, 0).transform.rotation = Quaternion.Euler(0, 90, 0);
                Spawn(li.mg_StarsObj = Obj("stars", t), CreateObjs.e_ObjectType.Stars, 0, y, 40);
                // The school's move points are its own spot and a point 20 further back in z.
                var school = Obj("School", t, -40, y, 0).AddComponent<FishBehavior>();
                school.mt_MovePoints = new[] { Obj("SchoolPoint_1", t, -40, y, 0).transform, Obj("SchoolPoint_2", t, -40, y, -20).transform };
                for (int i = 0; i < 3; i++)
                {
                    var fish = Obj("Fish_" + (i + 1), school.transform, 4 * i, 0, 0);
                    fish.tag = "Fish";
                    fish.AddComponent<SphereCollider>().radius = 1f;
                }
                // mi_FishCount matches the three tagged Fish children, placed 4 apart, that the
                // loop above creates.
                li.mi_FishCount = 3;
                var mine = Obj("SeaMine", t, 0, y, -40).AddComponent<SeaMine>();
                mine.mg_BlastEffect = Obj("BlastEffect", mine.transform, false);
                // The blast effect's ParticleSystem plays from the start, but Show lists only
                // active objects, so BlastEffect appears there only once something switches it on.
                mine.mg_BlastEffect.AddComponent<ParticleSystem>().Play();
                var bomb = Obj("Bomb", mine.transform);
                bomb.tag = "Bomb";
                bomb.AddComponent<SphereCollider>().radius = 1f;
            }
            // Each level starts inactive, so none of its spawn points run until the level is
            // turned on.
            li.gameObject.SetActive(false);
            return li;
        }

        static CreateObjs Spawn(GameObject holder, CreateObjs.e_ObjectType type, float x, float y, float z)
        {
            // Every spawn point is named "spawn" and placed relative to its holder, which sits at
            // the level's origin.
            var c = Obj("spawn", holder.transform, x, y, z).AddComponent<CreateObjs>();
            c.m_ObjectType = type;
            return c;
        }
    }
}
