/*
 * Base enemy behaviour built as a small state machine: currentState is patrolState or attackstate,
 * and its OnUpdate steers the enemy through Moveto, Attack and SkillAttack toward Point. Trigger
 * contact fills and empties attacklist, which the states read to switch between patrolling and
 * attacking. Init runs in Awake, before Start and Update use anim. On death Update reports to
 * GameManager each frame until waittime passes, then spawns five mubei objects in a row and
 * destroys the enemy. Attack and SkillAttack share the nextAttack cooldown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public float strattime;
    public float waittime;
    
    /// <summary>
    /// Set in Start and read by Update without a null check.
    /// </summary>
    private EnemyBaseState currentState;
    public PatrolState patrolState = new PatrolState();
    public attackstate attackstate = new attackstate();

    public Animator anim;
    
    /// <summary>
    /// Transforms currently inside the trigger. attackstate reads index 0 on entry, so the list
    /// must hold at least one entry when that state begins.
    /// </summary>
    public List<Transform> attacklist = new List<Transform>();
    
    public int animstate;
    public float Speed;
    
    public float Health;
    public bool Death;
    public bool hasbomb;

    /// <summary>
    /// First child of the enemy, shown for one clip length by OnAlarm.
    /// </summary>
    private GameObject Sign;

    [Header("Movement")]
    public Transform pointA;
    [Header("Movement")]
    public Transform pointB;
    public Transform Point;
    
    private float nextAttack = 0;

    public bool isboos;
    
    
    
    

    [Header("Attack Setting")]
    public float attackRate;
    public float attack;
    public float skillattack;
    public GameObject mubei;

    /// <summary>
    /// An override must still set anim and Sign, which Update and OnAlarm use.
    /// </summary>
    public virtual void Init()
    {
        anim = GetComponent<Animator>();
        Sign = transform.GetChild(0).gameObject;
    }
    
    public void Awake()
    {
        Init();
    }

    // Start is called before the first frame update
    void Start()
    {
        GameManager.instance.IsEnemy(this);
        TransitionState(patrolState);
        if (isboos)
        {
            UiManager.instance.SetBossHealth(Health);
        }
        
        
        strattime = Time.time;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        anim.SetBool("death",Death);
        if (Death)
        {
            // Runs on every frame while dead, not only once.
            GameManager.instance.EnemyDead(this);
            // strattime follows Time.time while alive, so this delay counts from death.
            if (Time.time > strattime + waittime)
            {
                // Five copies at x offsets 0.7, -0.7, 0, 1.4 and -1.4 from the enemy.
                Instantiate(mubei, transform.position+new Vector3(0.7f,0,0), transform.rotation);
                Instantiate(mubei, transform.position+new Vector3(-0.7f,0,0), transform.rotation);
                Instantiate(mubei, transform.position+new Vector3(0,0,0), transform.rotation);
                Instantiate(mubei, transform.position+new Vector3(1.4f,0,0), transform.rotation);
                Instantiate(mubei, transform.position+new Vector3(-1.4f,0,0), transform.rotation);
                Destroy(gameObject);
            }
           
        }
        else
        {
            strattime = Time.time;
            currentState.OnUpdate(this);
            anim.SetInteger("state", animstate);


            if (isboos)
            {
                UiManager.instance.UpdateBossHealth(Health);
            }
        }
        
    }
    
    
    
    public void TransitionState(EnemyBaseState state)
    {
        currentState = state;
        currentState.EnterState(this);
    }
    
    public void Moveto()
    {
        //walk
        transform.position = Vector2.MoveTowards(transform.position, Point.position, Speed * Time.deltaTime);
        FlipDirection();
    }

   
    public void Attack()
    {
        
        // Range is measured to Point, the current target. Example: attack 1.5, target 1.2 away,
        // Time.time 10 and attackRate 2 fire the trigger and block both attacks until after 12.
        if (Vector2.Distance(transform.position, Point.position) < attack)
        {
            if (Time.time > nextAttack)
            {
                anim.SetTrigger("attack");
                nextAttack = Time.time + attackRate;
            }
        }

        
    }
    
    public virtual void SkillAttack()
    {
        if (Vector2.Distance(transform.position, Point.position) < skillattack)
        {
            if (Time.time > nextAttack)
            {
                anim.SetTrigger("skill");
                nextAttack = Time.time + attackRate;
            }
        }

    }

    
    /// <summary>
    /// The enemy faces right with no rotation when its target lies to the right, otherwise it turns
    /// 180 degrees about y.
    /// </summary>
    public void FlipDirection()
    {
        if (transform.position.x < Point.position.x)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }
    
     public void SwitchPoint()
    {
        // Picks the point farther away in x, so the patrol heads to the opposite end. Example: at
        // x 2 with pointA at 0 and pointB at 10, 2 is not greater than 8, so pointB is chosen. A
        // tie also picks pointB.
        if (Mathf.Abs(pointA.position.x- transform.position.x) > Mathf.Abs(pointB.position.x - transform.position.x))
        {
            Point = pointA;
        }
        else
        {
            Point = pointB;
        }
    }
     
     public void OnTriggerStay2D(Collider2D collision)
     {
         // No tag is checked here: any collider staying in the trigger is added once, unless the
         // enemy carries a bomb, is dead, or the game is over.
         if ( (attacklist.Contains(collision.transform)==false) && hasbomb==false&&Death==false&&GameManager.instance.gameover==false)
         {
             attacklist.Add(collision.transform);
         }
        
     }

     public void OnTriggerExit2D(Collider2D collision)
     { 
         // Remove returns false and changes nothing when the transform is absent.
         attacklist.Remove(collision.transform);
     }


     private void OnTriggerEnter2D(Collider2D collision)
     {
         
         
         // Each entry starts its own OnAlarm coroutine.
         if (  Death==false&&GameManager.instance.gameover==false)
         StartCoroutine(OnAlarm());
     }

     IEnumerator OnAlarm()
     {
         Sign.SetActive(true);
         // Waits for the length of the clip the sign's Animator is playing on layer 0. Indexing
         // [0] requires that a clip is playing.
         yield return new WaitForSeconds(Sign.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.length);
         Sign.SetActive(false);

     }

   
}
