// The start: plays the engine's part. Builds the start-up object, loads the first scene and carries
// out one command a line (click, wait, stick, drag, key, goto, send, show).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Example
{
    public static partial class Game
    {
        /// <summary>
        /// Runs the game with no player. Start resets the static game state, registers the scene
        /// and prefab builders, builds a lasting sound and ad object, and steps frames until the
        /// menu scene is active. After that, Do splits each text line on whitespace and turns its
        /// first word into EngineHost input or a state report. Find, Within and Visible pick the
        /// object a command names, preferring visible objects and, for goto and send, ones with an
        /// enabled collider. Show walks the same scene object list to print texts, fills, buttons,
        /// positions and playing sounds. Start must run before Do, because the commands read
        /// objects that the loaded scenes create. Inv makes the numbers that commands read and Show
        /// prints use '.' as the decimal point on any machine.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Registers the scenes and prefabs, builds the start-up object (Sound_Manager with one
        /// AudioSource child per field, AdManager) and loads "LoadingScene", which goes on to "0_Menu".
        /// EngineHost.Reset is left to the caller.</summary>
        public static void Start()
        {
            // What a fresh start holds, for a run that follows another in the same process (tests).
            StaticVariables._sSceneToLoad = "0_Menu";
            StaticVariables.mb_ShowLevelsel = false;
            StaticVariables.m_GameMode = StaticVariables.e_GameMode.Career;
            StaticVariables.m_GamePlay = StaticVariables.e_GamePlay.Surface;
            MouseOrbitImproved.IsTouchOnJoystick = false;
            // Register installs the builders for the scenes loaded below and for prefabs, so it
            // runs before LoadScene.
            Register();
            EngineHost.Build(() =>
            {
                var g = Obj("Sound_Manager");
                var sm = g.AddComponent<Sound_Manager>();
                // Each public AudioSource field of Sound_Manager gets its own child named after
                // the field, so Show lists a playing sound under that field's name.
                foreach (var f in typeof(Sound_Manager).GetFields())
                    if (f.FieldType == typeof(AudioSource)) f.SetValue(sm, Obj(f.Name, g.transform).AddComponent<AudioSource>());
                g.AddComponent<AdManager>();
                // Kept when LoadScene replaces the scene, so later scenes still reach the same
                // Sound_Manager and AdManager.
                Object.DontDestroyOnLoad(g);
            });
            SceneManager.LoadScene("LoadingScene");
            // Steps at most 10 frames while the loading scene hands over to "0_Menu"; if the menu
            // has not come up by then the run goes on anyway, and the short Run lets whatever
            // scene is active settle.
            for (int i = 0; i < 10 && SceneManager.GetActiveScene().name != "0_Menu"; i++) EngineHost.Step();
            EngineHost.Run(0.1f);
        }

        /// <summary>Carries out one command line and returns what it prints ("" when nothing).</summary>
        public static string Do(string line)
        {
            // A null separator array splits on any whitespace, and RemoveEmptyEntries drops the
            // gaps, so "  click   Btn_Play " gives ["click", "Btn_Play"].
            var a = line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # print nothing.
            if (a.Length == 0 || a[0].StartsWith("#")) return "";
            try
            {
                // Arguments are read by index without a count check; a line that is too short
                // throws IndexOutOfRangeException, which the first catch reports as "missing
                // argument".
                switch (a[0])
                {
                    case "show": return Show();
                    // F parses with the invariant culture, so "wait 1.5" works and "wait 1,5" ends
                    // in the FormatException catch.
                    case "wait": EngineHost.Run(F(a[1])); return "";
                    case "drag": EngineHost.Drag(new Vector2(F(a[1]), F(a[2]))); return "";
                    case "key":
                        KeyCode key;
                        // TryParse with ignoreCase accepts "space" for Space, and it also accepts
                        // numeric strings; IsDefined then rejects any number that is not a KeyCode
                        // member.
                        if (!System.Enum.TryParse(a[1], true, out key) || !System.Enum.IsDefined(typeof(KeyCode), key)) return "unknown key " + a[1];
                        EngineHost.PressKey(key);
                        EngineHost.Step();
                        return "";
                    case "click":
                        // Exact name match among active objects; with a null skip, no tree is
                        // excluded.
                        var ui = Find(a[1], true, null);
                        if (!ui) return "no active object " + a[1];
                        // A button on a page scaled to zero is refused unless the zero-scaled
                        // transform carries an iTween (see Visible).
                        if (!Visible(ui.transform)) return a[1] + " is scaled to zero, off the screen";
                        EngineHost.Step();          // a press comes in a later frame than the one that showed the button, after its Start
                        var button = ui.GetComponent<Button>();
                        // Interactability is read before the click, because the click may change
                        // it; the click is still sent, and only the returned line reports the
                        // state.
                        bool off = button && !button.IsInteractable();
                        EngineHost.Click(ui);
                        EngineHost.Step();
                        return off ? a[1] + " is not interactable" : "";
                    case "stick":
                        var js = Find("Joystick", true, null);
                        var stick = js ? js.GetComponent<Virtualjoystick>() : null;
                        if (!stick) return "no joystick here";
                        // The arguments are a direction in joystick radii: "stick 0.5 0" presses
                        // at the centre, then drags half of mf_Radius to the right. "stick 0 0"
                        // lifts the pointer instead.
                        var at = new Vector2(F(a[1]), F(a[2]));
                        // Only an exact zero releases the stick; any other value, however small,
                        // holds it.
                        if (at == Vector2.zero) EngineHost.PointerUp(js, at);
                        else
                        {
                            EngineHost.PointerDown(js, Vector2.zero);
                            EngineHost.PointerDrag(js, at * stick.mf_Radius);
                        }
                        return "";
                    case "goto":
                        // goto moves the current shark onto the first object whose name contains
                        // the argument.
                        var shark = GameManager._instance ? GameManager._instance.mg_CurrentShark : null;
                        if (!shark) return "no shark here";
                        // The shark's own tree is skipped so that one of its parts cannot match.
                        // body set ranks a match with an enabled collider above one without.
                        var to = Find(a[1], false, shark.transform, true);
                        if (!to) return "no active object " + a[1];
                        shark.transform.position = to.transform.position;
                        // Velocity is cleared so the shark does not carry its old speed away from
                        // the target; the Step then lets one frame run at the new place.
                        shark.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        EngineHost.Step();
                        return "";
                    case "send":
                        // Partial name match like goto, but no tree is skipped; SendMessage calls
                        // the named method on the object's scripts with no argument.
                        var target = Find(a[1], false, null, true);
                        if (!target) return "no active object " + a[1];
                        target.SendMessage(a[2]);
                        return "";
                }
                return "unknown command " + a[0];
            }
            catch (System.IndexOutOfRangeException) { return "missing argument: " + line; }
            catch (System.FormatException) { return "not a number: " + line; }
            catch (System.Exception e) { return "error: " + e.GetType().Name + ": " + e.Message; }
        }

        /// <summary>
        /// Throws FormatException on text such as "abc", which Do reports as "not a number".
        /// </summary>
        static float F(string s) { return float.Parse(s, Inv); }

        // The first active object named so (exactly, or containing the name), outside "skip"'s tree,
        // preferring one with a live collider in its tree (when "body"), then one not scaled away.
        static GameObject Find(string name, bool exact, Transform skip, bool body = false)
        {
            GameObject best = null;
            int bestRank = -1;
            foreach (var g in EngineHost.SceneObjects)
            {
                // Destroyed or inactive objects and anything inside skip's tree are never
                // candidates, so null comes back when nothing qualifies.
                if (!g || !g.activeInHierarchy || !(exact ? g.name == name : g.name.Contains(name)) || Within(g.transform, skip)) continue;
                // Rank runs from 0 to 3: +1 when Visible, +2 for an enabled collider in the tree
                // when body is set. Only a strictly higher rank replaces best, so among equal
                // ranks the first in SceneObjects order wins. With body set, a hidden object with
                // a collider (2) beats a visible one without (1).
                int rank = (Visible(g.transform) ? 1 : 0) + (body && g.GetComponentsInChildren<Collider>().Any(c => c.enabled) ? 2 : 0);
                if (rank > bestRank) { best = g; bestRank = rank; }
            }
            return best;
        }

        static bool Within(Transform t, Transform root)
        {
            // True when root is t itself or one of t's ancestors; a null root gives false, so a
            // null skip excludes nothing.
            for (; root && t; t = t.parent) if (t == root) return true;
            return false;
        }

        // Scaled to zero (and not tweening back) means off the screen.
        static bool Visible(Transform t)
        {
            // Walks up to the root. A zero x or y scale on the object or any ancestor hides it,
            // unless that same transform has an iTween component. The z scale is not checked.
            for (; t; t = t.parent)
                if ((t.localScale.x == 0 || t.localScale.y == 0) && !t.GetComponent<iTween>()) return false;
            return true;
        }

        /// <summary>
        /// Starts with the scene name, then prints details for active, visible objects, then the
        /// shark and camera, all buttons, and the global audio and time values. Sounds and
        /// particles count as playing even when scaled out of view, because that check comes before
        /// the Visible skip.
        /// </summary>
        static string Show()
        {
            var sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
            var buttons = new List<string>();
            var playing = new List<string>();
            foreach (var g in EngineHost.SceneObjects)
            {
                if (!g || !g.activeInHierarchy) continue;
                var audio = g.GetComponent<AudioSource>();
                var fx = g.GetComponent<ParticleSystem>();
                if ((audio && audio.isPlaying) || (fx && fx.isPlaying)) playing.Add(g.name);
                if (!Visible(g.transform)) continue;
                var text = g.GetComponent<Text>();
                if (text && text.enabled) sb.Append(g.name + ": " + text.text + "\n");
                var image = g.GetComponent<Image>();
                // Only Images named "im_" are reported, which keeps plain button Images out; a
                // fill of 0.5 prints as 0.50.
                if (image && image.enabled && g.name.StartsWith("im_")) sb.Append(g.name + ": fill " + image.fillAmount.ToString("F2", Inv) + "\n");
                var group = g.GetComponent<CanvasGroup>();
                // Alpha is printed for any CanvasGroup on an active, visible object, enabled or
                // not.
                if (group) sb.Append(g.name + ": alpha " + group.alpha.ToString("F2", Inv) + "\n");
                var button = g.GetComponent<Button>();
                // Disabled buttons are still listed, marked "(off)".
                if (button) buttons.Add(button.IsInteractable() ? g.name : g.name + "(off)");
                var agent = g.GetComponent<UnityEngine.AI.NavMeshAgent>();
                // "(Clone)" is stripped so spawned copies print under their prefab's name.
                if (agent && agent.enabled) sb.Append(g.name.Replace("(Clone)", "") + " at " + V(g.transform.position) + "\n");
            }
            var gm = GameManager._instance;
            // The shark and camera lines appear only while a GameManager exists and has a current
            // shark.
            if (gm && gm.mg_CurrentShark)
            {
                var s = gm.mg_CurrentShark;
                sb.Append("shark " + s.name.Replace("(Clone)", "") + " at " + V(s.transform.position) + " speed " + s.GetComponent<Rigidbody>().velocity.magnitude.ToString("F1", Inv)
                    + " health " + s.GetComponent<SharkControlls_New>().mf_CurrentHeath.ToString("F0", Inv) + "\n");
                if (Camera.main) sb.Append("camera " + V(Camera.main.transform.position) + " yaw " + Camera.main.transform.eulerAngles.y.ToString("F0", Inv) + "\n");
            }
            sb.Append("buttons: " + string.Join(" ", buttons) + "\n");
            // Volume and time scale print with full precision. Distinct prints a name once even
            // when several objects with that name are playing.
            sb.Append("volume " + AudioListener.volume.ToString(Inv) + ", time scale " + Time.timeScale.ToString(Inv) + ", playing: " + string.Join(" ", playing.Distinct()));
            return sb.ToString();
        }

        static string V(Vector3 v)
        {
            // One decimal per axis: (100.04, -20, 0) prints as (100.0, -20.0, 0.0).
            return "(" + v.x.ToString("F1", Inv) + ", " + v.y.ToString("F1", Inv) + ", " + v.z.ToString("F1", Inv) + ")";
        }
    }
}
