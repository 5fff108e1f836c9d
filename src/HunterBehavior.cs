/*
 * Turns a hunter toward the player shark and, while the shark is within mf_DistncetoShoot, shoots
 * every two seconds, each shot spawning a bullet effect and dealing 4 damage directly. Leaving
 * range stops the repeating shot. ApplyDamage kills the hunter once, shrinks it, and updates the
 * level's hunter counters.
 */
using UnityEngine;

public class HunterBehavior : MonoBehaviour
{
    public static HunterBehavior _instance;
    public enum e_HunterState
    {
        Idle=0,
        Shoot=1,
        Die=2
    }
    public e_HunterState m_HunterState;
    public Animator m_Animator;
    public GameObject mg_Bullet;
    public Transform mt_BulletPos;
    public float mf_DistncetoShoot;
    /// <summary>
    /// Latch that keeps InvokeRepeating from being started again every frame while the shark stays
    /// in range.
    /// </summary>
    public bool mb_CanShoot;
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        m_Animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(GameManager._instance.mg_CurrentShark)
        {
            // The target keeps the hunter's own height, so it only turns around its vertical axis.
            Vector3 newPos = new Vector3(GameManager._instance.mg_CurrentShark.transform.position.x,transform.position.y,GameManager._instance.mg_CurrentShark.transform.position.z);
            transform.LookAt(newPos);
            float distnc = Vector3.Distance(transform.position,GameManager._instance.mg_CurrentShark.transform.position);
            if(distnc<=mf_DistncetoShoot && !mb_CanShoot)
            {
                mb_CanShoot=true;
                m_HunterState=e_HunterState.Shoot;
                // The first shot comes one second after entering range, then one every two seconds
                // until cancelled.
                InvokeRepeating("ShootPlayer",1f,2f);
            }
            else if(distnc>mf_DistncetoShoot && mb_CanShoot)
            {
                mb_CanShoot=false;
                CancelInvoke("ShootPlayer");
                // Leaving range returns to Idle only from Shoot, so a dead hunter keeps its Die
                // state.
                if(m_HunterState==e_HunterState.Shoot)
                    m_HunterState=e_HunterState.Idle;
            }
            
            m_Animator.SetInteger("AnimCount",(int)m_HunterState);
        }
    }
    void ShootPlayer()
    {
        if(m_HunterState!=e_HunterState.Die)
        {
            GameObject bullet = Instantiate(mg_Bullet,mt_BulletPos.position,Quaternion.identity);
            // Damage is applied at once; the spawned bullet is only a visual and is removed after
            // 5 seconds.
            GameManager._instance.mg_CurrentShark.GetComponent<SharkControlls_New>().ApplyDamage(4f);
            Destroy(bullet.gameObject,5f);
        }
        
    }

    public void ApplyDamage()
    {
        if(m_HunterState!=e_HunterState.Die)
        {
            // Once in Die, any repeating shot that is still scheduled does nothing, since
            // ShootPlayer checks this state.
            m_HunterState=e_HunterState.Die;
            GameManager._instance.Call_CamShakeEffect();
            // Shrinks over 0.75 seconds after a 1.5 second delay, finishing as the object is
            // destroyed at 2 seconds.
            iTween.ScaleTo(gameObject, iTween.Hash("Scale", Vector3.zero, "delay", 1.5f,
             "time", .75f,
             "easetype", iTween.EaseType.linear));
            // Unlike the other targets there is no multiplayer branch; the level's hunter count is
            // always used.
            if(GameManager._instance.scr_LevelInfo.mi_HuntersCount>0)
            {
                GameManager._instance.scr_LevelInfo.mi_HuntersCount--;
                GameManager._instance.scr_LevelInfo.mi_CurrentHunters++;
                GameManager._instance.scr_LevelInfo._iTargetDoneCount++;
                InGameUIHandler._instance.UpdateTargetText();
                GameManager._instance.scr_LevelInfo.Check_LC();
            }
             
            Destroy(this.gameObject,2f);
        }
    }
}
