// Components that scenes attach, on objects built here.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : GameTest
{
    /// <summary>
    /// SetParent with worldPositionStays false keeps the child's local position, rotation and
    /// scale, so a new child sits at its parent's origin; a null parent leaves the object at the
    /// root.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null)
    {
        var g = new GameObject(name);
        if (parent) g.transform.SetParent(parent, false);
        return g;
    }

    [Fact]
    public void Press_feedback_shrinks_and_bounces_back()
    {
        GameObject frame = null, effect = null, ui = null, anim = null;
        EngineHost.Build(() =>
        {
            frame = Obj("Frame");
            effect = Obj("Btn_Effect", frame.transform);
            effect.AddComponent<ButtonClickEffect>();
            ui = Obj("Btn_Ui");
            ui.AddComponent<UIButtonClickAnimation>();
            anim = Obj("Btn_Anim");
            anim.AddComponent<Image>();
            anim.AddComponent<Button>();
            anim.AddComponent<ButtonClickAnimation>();
        });
        EngineHost.Step();
        foreach (var g in new[] { effect, ui, anim }) EngineHost.Click(g);
        float frameMin = 1f, uiMin = 1f, animMax = 1f;
        for (int i = 0; i < 50; i++)
        {
            EngineHost.Step();
            // The Btn_Effect click is measured on its parent Frame, so the test expects the shrink
            // to act on the parent rather than on the clicked object.
            frameMin = Mathf.Min(frameMin, frame.transform.localScale.x);
            uiMin = Mathf.Min(uiMin, ui.transform.localScale.x);
            // This button is expected to stretch upward past 1.2 on y, so its largest y scale is
            // kept rather than its smallest x.
            animMax = Mathf.Max(animMax, anim.transform.localScale.y);
        }
        // Precision 2 rounds both values to two decimals, so the lowest scale seen over the 50
        // steps must round to 0.90.
        Assert.Equal(0.9f, frameMin, 2);
        Assert.Equal(0.9f, uiMin, 2);
        Assert.True(animMax > 1.2f);
        // Every object, the clicked Btn_Effect too, must end at exactly one, so each press
        // animation has to finish and restore its scale within the 50 steps.
        foreach (var g in new[] { frame, effect, ui, anim }) Assert.Equal(Vector3.one, g.transform.localScale);
    }

    [Fact]
    public void Rotate_present_cull_and_coin_label()
    {
        // The coin total is set before the build, so the label is expected to show 5 after the
        // first second.
        StaticVariables.mi_TotalCoins = 5;
        GameObject spin = null, model = null;
        Text coins = null;
        EngineHost.Build(() =>
        {
            spin = Obj("Spin");
            spin.AddComponent<RotateObject>().RoteationSpeed = 90f;
            model = Obj("Model");
            model.transform.rotation = Quaternion.Euler(0, 180, 0);
            model.AddComponent<Presentation>().speed = 4f;
            var cam = Obj("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<CameraRenderingScript>();
            coins = Obj("Text_Coins").AddComponent<Text>();
            coins.gameObject.AddComponent<UpdateCoinCount>()._CoinText = coins;
        });
        EngineHost.Run(1f);
        Assert.Equal("5", coins.text);
        // A speed of 90 over the 1 s run gives 90 degrees of yaw; precision 0 rounds to whole
        // degrees.
        Assert.Equal(90f, spin.transform.eulerAngles.y, 0);
        // Layer 9 gets a cull distance of 70, while layer 8 keeps 0, which Unity treats as the
        // camera's far plane.
        Assert.Equal(70f, Camera.main.layerCullDistances[9]);
        Assert.Equal(0f, Camera.main.layerCullDistances[8]);
        StaticVariables.mi_TotalCoins = 42;
        EngineHost.Step();
        // A single step is enough for the new total to appear, so the label is expected to re-read
        // the static every frame.
        Assert.Equal("42", coins.text);
        EngineHost.Run(2.88f);
        // About 3.9 s have passed since the build (1, one step, 2.88). At speed 4 that is about
        // 15.6 units, inside 15 to 16, and the yaw set at build, 180, still holds.
        Assert.InRange(model.transform.position.x, 15f, 16f);
        Assert.Equal(180f, model.transform.eulerAngles.y, 0);
        EngineHost.Run(0.5f);
        Assert.InRange(model.transform.position.x, 14f, 16f);
        // Half a second later the model is still near x 15 but faces yaw 0. The modulo treats 360
        // and 0 as the same angle.
        Assert.Equal(0f, model.transform.eulerAngles.y % 360f, 0);
        EngineHost.Run(5f);
        // After 5 s more the model is expected back just below x 0, at -0.1 or more, facing 270.
        Assert.InRange(model.transform.position.x, -0.1f, 0f);
        Assert.Equal(270f, model.transform.eulerAngles.y, 0);
    }

    [Fact]
    public void CameraControlles_drags_within_limits_and_eases_zoom()
    {
        Camera cam = null;
        CameraControlles cc = null;
        EngineHost.Build(() =>
        {
            var g = Obj("Camera");
            cam = g.AddComponent<Camera>();
            cam.fieldOfView = 80f;
            cc = g.AddComponent<CameraControlles>();
            cc._Raycaster = g.AddComponent<GraphicRaycaster>();
            cc._minYAngle = -10f;
            cc._maxYAngle = 30f;
        });
        EngineHost.Run(0.5f);
        // The field of view falls from 80 to 70 in the first 0.5 s and is exactly 60 after 1.5 s,
        // so the ease must stop at 60 rather than only approach it.
        Assert.Equal(70f, cam.fieldOfView, 0);
        EngineHost.Run(1f);
        Assert.Equal(60f, cam.fieldOfView);
        EngineHost.Drag(new Vector2(0, 20));
        Assert.Equal(15f, cc.rotationY, 1);          // 20 px × 60/40 × 1/2
        EngineHost.Drag(new Vector2(0, 200));
        Assert.Equal(33f, cc.rotationY, 1);          // max 30 + 60/20
        EngineHost.Drag(new Vector2(0, -400));
        Assert.Equal(-8.5f, cc.rotationY, 1);        // min -10 + 60/40
        EngineHost.Run(5f);
        // After 5 s the rotationY of -8.5 shows as a local x angle of 8.5, with the sign flipped.
        Assert.Equal(8.5f, cc.transform.localEulerAngles.x, 1);
        // Each call toggles the zoom: the first eases the view to 40, and the second brings it
        // back to 60.
        cc.ZoomCamera();
        EngineHost.Run(1.5f);
        Assert.Equal(40f, cam.fieldOfView);
        cc.ZoomCamera();
        EngineHost.Run(1.5f);
        Assert.Equal(60f, cam.fieldOfView);
    }

    public class DinoTarget : MonoBehaviour
    {
        public float damage;
        /// <summary>
        /// Nothing here calls it, so damage only rises if ApplyDamage reaches this object as a
        /// message sent by name.
        /// </summary>
        void ApplyDamage(float value) { damage += value; }
    }

    [Fact]
    public void SoldierController_walks_stops_80_away_and_shoots_Dino()
    {
        SoldierController s = null;
        GameObject dino = null;
        EngineHost.Build(() =>
        {
            dino = Obj("Dino");
            dino.transform.position = new Vector3(0, 0, 200);
            dino.AddComponent<SphereCollider>().radius = 10f;
            dino.AddComponent<DinoTarget>();
            var g = Obj("Soldier");
            s = g.AddComponent<SoldierController>();
            s.agent = g.AddComponent<NavMeshAgent>();
            s._animator = g.AddComponent<Animator>();
            s.mf_Walkspeed = 40f;
            s.Bullet_Pos = Obj("Bullet_Pos", g.transform).transform;
            s.Bullet_Pos.localPosition = new Vector3(0, 1.5f, 0);
            s.HealthObj = Obj("HealthObj", g.transform);
            s.Fire_Particle = Obj("Fire_Particle", g.transform).AddComponent<ParticleSystem>();
            s.mg_CurrentTargetObj = dino;
        });
        EngineHost.Run(2f);
        // At walk speed 40 the 2 s cover 80 of the 200 units, leaving 120, and no shot is expected
        // yet at that range.
        Assert.Equal(120f, Vector3.Distance(s.transform.position, dino.transform.position), 0);
        Assert.False(s.Fire_Particle.isPlaying);
        EngineHost.Run(2f);
        // Two more seconds at 40 would bring the soldier to 40 units away, so it is expected to
        // halt as soon as it comes within 80.
        Assert.InRange(Vector3.Distance(s.transform.position, dino.transform.position), 79f, 80f);
        Assert.Equal(10, s._animator.GetInteger("AnimCount"));
        Assert.True(s.Fire_Particle.isPlaying);
        Assert.Equal(2f, dino.GetComponent<DinoTarget>().damage);
    }

    [Fact]
    public void SharkControlls_thrusts_to_4_drags_turns_past_dead_zone_and_jumps()
    {
        GameObject shark = null, stick = null;
        EngineHost.Build(() =>
        {
            var off = Obj("GameManager");
            off.SetActive(false);                    // only its joystick is wanted, not its level set-up
            GameManager._instance = off.AddComponent<GameManager>();
            stick = Obj("Joystick");
            GameManager._instance.scr_Joystick = stick.AddComponent<Virtualjoystick>();
            shark = Obj("Shark");
            // With gravity off, any upward velocity can only come from the jump.
            shark.AddComponent<Rigidbody>().useGravity = false;
            shark.AddComponent<Animator>();
            shark.AddComponent<SharkControlls>().mf_Speed = 10f;
        });
        var rb = shark.GetComponent<Rigidbody>();
        EngineHost.PointerDown(stick, Vector2.zero);
        EngineHost.PointerDrag(stick, new Vector2(10, 100));   // x 0.1: inside the dead zone
        EngineHost.Run(3f);
        // Thrust is expected to level off near 4 even though mf_Speed is 10.
        Assert.InRange(rb.velocity.magnitude, 3.8f, 4.3f);
        Assert.True(shark.transform.position.z > 5f);
        Assert.Equal(0f, shark.transform.eulerAngles.y);
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.Run(0.1f);
        Assert.True(rb.velocity.y > 2f);
        Assert.True(shark.GetComponent<Animator>().GetBool("Jump"));
        Assert.True(rb.drag > 1f);                               // too fast: drag grows
        EngineHost.PointerDrag(stick, new Vector2(100, 0));      // full turn, no thrust
        EngineHost.Run(1f);
        // A full sideways stick held for 1 s turns the shark 20 degrees.
        Assert.Equal(20f, shark.transform.eulerAngles.y, 0);
        Assert.Equal(1f, rb.drag);                               // idle: drag
        // With the stick giving no thrust, drag falls back to 1 and the speed left over from the
        // jump is expected to decay below 1.5.
        Assert.True(rb.velocity.magnitude < 1.5f);
    }
}
