// The prefabs that Resources.Load asks for, with the components, tags, colliders and children the
// scripts read. Eaten through OnTriggerEnter (trigger colliders): hunters, scuba divers, stars; the
// rest through OnCollisionEnter (solid colliders).
using UnityEngine;
using UnityEngine.AI;

namespace Example
{
    public static partial class Game
    {
        /// <summary>
        /// Builds a prefab from its name. Numbered names are checked against a prefix and a range
        /// before the fixed names, and any other name gives null. Several builders go through Body,
        /// which supplies the tag, Animator and radius-1 sphere collider; each builder then adds
        /// its scripts and fills their fields with the children and values those scripts read.
        /// Hunter calls Resources.Load for "Bullet" while it is being built.
        /// </summary>
        static GameObject Prefab(string name)
        {
            int n;
            // PlayerShark_1 to PlayerShark_15 pass their number on; "PlayerShark_16" or
            // "PlayerShark_x" falls through to the switch and then to null.
            if (Numbered(name, "PlayerShark_", 15, out n)) return Shark(name, n);
            // Female 1 to 9 and male 1 to 10 build the same human; the number is not used.
            if (Numbered(name, "Char_FeMale_", 9, out n) || Numbered(name, "Char_Male_", 10, out n)) return Human(name);
            if (Numbered(name, "Boat_", 2, out n)) return Boat(name);
            switch (name)
            {
                case "Hunter": return Hunter();
                case "Bullet": return Bullet();
                case "ScubaDiver": return Scuba();
                case "Star": return Star();
                case "Crocodile": return Crocodile();
                case "Deer": return Body("Deer", "Deer", false);
            }
            return null;
        }

        static bool Numbered(string name, string prefix, int max, out int n)
        {
            n = 0;
            // int.TryParse rejects an empty or non-numeric rest, and the range test rejects 0 and
            // anything above max. "Boat_2" gives true with n 2. "Boat_3" parses to 3 but returns
            // false, and n keeps the 3.
            return name.StartsWith(prefix) && int.TryParse(name.Substring(prefix.Length), out n) && n >= 1 && n <= max;
        }

        // A tagged object with an Animator and a sphere collider of radius 1.
        static GameObject Body(string name, string tag, bool trigger)
        {
            var g = Obj(name);
            g.tag = tag;
            g.AddComponent<Animator>();
            var c = g.AddComponent<SphereCollider>();
            c.radius = 1f;
            c.isTrigger = trigger;
            return g;
        }

        static GameObject Shark(string name, int n)
        {
            var g = Body(name, "Player", false);
            g.AddComponent<Rigidbody>();
            var s = g.AddComponent<SharkControlls_New>();
            s.WaterEffect = Obj("WaterEffect", g.transform).AddComponent<EllipsoidParticleEmitter>();
            s.mt_RayPos = Obj("RayPos", g.transform).transform;
            s.mg_BloodEffect = Obj("BloodEffect", g.transform, false);
            s.mg_BloodEffect.AddComponent<ParticleSystem>().Play();     // shows as playing while the object is on
            s.Sound_Swim = Obj("Sound_Swim", g.transform).AddComponent<AudioSource>();
            s.Sound_Jump = Obj("Sound_Jump", g.transform).AddComponent<AudioSource>();
            s.mf_HealthVal = 100f;
            // With n from 1 to 15, damage per hit runs from 15 down to 1 and speed from 9 up to
            // 23; PlayerShark_5 takes 11 per hit and moves at 13.
            s.mf_DamageVal = 16 - n;        // damage taken per hit: stronger sharks take less
            s.mf_Speed = 8 + n;
            s.mf_JumpForce = 1000f;
            s.mf_RayLenght = 5f;
            s.mf_Distval = 10f;
            s.mf_Heightval = 4f;
            return g;
        }

        static GameObject Human(string name)
        {
            var g = Body(name, "Character", false);
            g.AddComponent<NavMeshAgent>().speed = 1.5f;
            g.AddComponent<HumanBehaviorHandler>().mf_SwimSpeed = 1.5f;
            return g;
        }

        static GameObject Boat(string name)
        {
            var g = Obj(name);
            g.tag = "Boat";
            g.AddComponent<NavMeshAgent>();
            g.AddComponent<Rigidbody>().useGravity = false;
            // The boat has a solid box collider and no Body, so it gets no Animator or sphere
            // collider.
            g.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
            g.AddComponent<MapMarker>();
            var b = g.AddComponent<BoatHandler>();
            b.mg_WaterEffect = Obj("WaterEffect", g.transform);
            b.mg_BlastEffect = Obj("BlastEffect", g.transform, false);
            b.Ripple = Obj("Ripple", g.transform).AddComponent<ParticleSystem>();
            return g;
        }

        static GameObject Hunter()
        {
            var g = Body("Hunter", "Hunter", true);
            var h = g.AddComponent<HunterBehavior>();
            h.mf_DistncetoShoot = 30f;
            // BulletPos sits 1.5 up and 0.5 forward of the hunter, and HunterBehavior is handed it
            // as mt_BulletPos.
            h.mt_BulletPos = Obj("BulletPos", g.transform, 0, 1.5f, 0.5f).transform;
            // "as GameObject" leaves mg_Bullet null if the load returns anything other than a
            // GameObject.
            h.mg_Bullet = Resources.Load("Bullet") as GameObject;
            return g;
        }

        static GameObject Bullet()
        {
            var g = Obj("Bullet");
            g.AddComponent<Rigidbody>().useGravity = false;
            g.AddComponent<BulletScript>();
            return g;
        }

        static GameObject Scuba()
        {
            var g = Body("ScubaDiver", "Scuba", true);
            var rb = g.AddComponent<Rigidbody>();
            rb.useGravity = false;
            var s = g.AddComponent<ScubaDiver>();
            // ScubaDiver gets the Rigidbody added just above rather than finding its own.
            s._rb = rb;
            s.Speed = 1.1f;
            return g;
        }

        // StarHandler sits on the child that holds the trigger; eating it destroys the parent.
        static GameObject Star()
        {
            var g = Obj("Star");
            g.AddComponent<RotateObject>().RoteationSpeed = 90f;
            var c = Body("StarTrigger", "Star", true);
            // worldPositionStays false keeps the trigger at the star's own position, so it turns
            // with RotateObject on the parent.
            c.transform.SetParent(g.transform, false);
            c.AddComponent<StarHandler>();
            return g;
        }

        static GameObject Crocodile()
        {
            var g = Obj("Crocodile");
            g.AddComponent<Animator>();
            g.AddComponent<NavMeshAgent>().speed = 3f;
            g.AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
            g.AddComponent<MapMarker>();
            var c = g.AddComponent<CrocodileBehaviorHandler>();
            c.mf_MaxHealth = 60f;
            c.mf_SwimSpeed = 3f;
            // The health bar is named "im_CrocHealth", so Show prints its fill; it hangs on a
            // child 2 units above the crocodile.
            c.im_HealthBar = Img("im_CrocHealth", Obj("HealthBar", g.transform, 0, 2, 0).transform);
            return g;
        }
    }
}
