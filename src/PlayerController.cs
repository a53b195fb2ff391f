/*
 * Handles player movement, jumping, bomb throwing and health. Update reads input and the Hit
 * animation state, and FixedUpdate runs the ground check, joystick movement and any queued jump
 * unless the player is hurt. The canjump flag carries a jump request from Update or buttonjump
 * into FixedUpdate. Health is loaded from GameManager at Start and each change is sent to
 * UiManager. Once dead, input stops and velocity is held at zero.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour, IDamageable
{ private Rigidbody2D rd;
    public float speed;
    public float jumpforce;
    private Animator animator;
  
    [Header("Hround Check")]
    public Transform groundCheck;
    public float checkRadius;
    public LayerMask groundlayer;
   [Header("States Check")]
    public bool isGround;
    public bool canjump;
    public bool isJumping;

    private Animation Animation;
    public  bool isHurt;
    private FixedJoystick stick;
    [Header("FX")]
    public GameObject jumpEffect;
    public GameObject fallfx;
    [Header("Attack Settings")]
    public GameObject bombPrefab;
    public float nextAttack;
    public float attackRate;
    [Header("Player State")]
    public float Health;
    

    public bool Death = false;
    // Start is called before the first frame update
    private void Start()
    {
        rd = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        Health = GameManager.instance.loadHealth();
        UiManager.instance.UpdateHealth(Health);
        stick = FindObjectOfType<FixedJoystick>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // Registers with GameManager on every frame, not only once.
        GameManager.instance.Isplayer(this);
        animator.SetBool("IsDead", Death);
        if (Death == false)
        {
            // Animator layer 1 holds the Hit state. While it plays, FixedUpdate skips move and
            // jump.
            isHurt = animator.GetCurrentAnimatorStateInfo(1).IsName("Hit");
            InputCheck();
        }
        else
        {
            return;
        }
        
      
    }

    public void FixedUpdate()
    {
       
        if (Death == false)
        {
            PhysicsCheck();
            if (isHurt == false)
            {
                move();
                jump();
            }
        }
        else
        {
            rd.velocity = Vector2.zero;
        }

    }

    private void InputCheck()
    {
        if (Input.GetButtonDown("Jump") && isGround == true)
        {
            // In the next FixedUpdate, PhysicsCheck and then jump replace this value with 4.
            rd.gravityScale = 2;
            canjump = true;
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            Attack();
        }

    }

    void move()
    {
        // Horizontal input comes from the on-screen joystick found at Start. Zero input keeps the
        // current facing.
        float horizontalInput = stick.Horizontal;
        rd.velocity = new Vector2(speed * horizontalInput, rd.velocity.y);
        if (horizontalInput > 0)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);

        }

        if (horizontalInput < 0)
        {
            transform.eulerAngles =new Vector3(0, 180, 0);
        }
    }

    public void jump()
    {
       
        if (canjump)
        {
            isJumping = true;
            jumpEffect.SetActive(true);
            jumpEffect.transform.position = transform.position + new Vector3(0, -0.68f, 0);
            // Only vertical velocity is replaced, so the x speed that move set in the same step is
            // kept.
            rd.velocity = new Vector2(rd.velocity.x, jumpforce);
            rd.gravityScale =4;
            canjump = false;

        }
        

    }

    public void buttonjump()
    {
        if (isGround == true)
        {
            rd.gravityScale = 2;
            canjump = true;
        }
    }

    private void PhysicsCheck()
    {
        // True when any collider on groundlayer overlaps the circle around groundCheck.
        isGround = Physics2D.OverlapCircle(groundCheck.position, checkRadius, groundlayer);

        if (isGround== true)
        {
            rd.gravityScale = 1;
            isJumping = false;
        }

        else
        {
            rd.gravityScale = 4;
        }
    }

    public void Attack()
    {
       // Example: attackRate 1 at Time.time 4 spawns one bomb and ignores further presses until
       // after 5.
       if ( Time.time > nextAttack)
       {
           Instantiate(bombPrefab, transform.position, bombPrefab.transform.rotation);
           nextAttack = Time.time + attackRate;
       }


    }

    public void landFx()
    {
        fallfx.SetActive(true);
        fallfx.transform.position =transform.position+ new Vector3(0, -0.93f, 0);
    }

    public void OnDrawGizmos()
    {
        
        Gizmos.DrawWireSphere(groundCheck.position,checkRadius);
        Gizmos.DrawWireSphere(groundCheck.position,checkRadius);
    }


    public void GetHit(float damage)
    {
        // Hits that land while Hit is playing are ignored. Health is then held between 0 and 3, so
        // a negative damage heals up to 3.
        if (animator.GetCurrentAnimatorStateInfo(1).IsName("Hit")==false)
        {
            Health -= damage;
            // Any value below 1 counts as death, so 0.5 becomes 0.
            if (Health < 1)
            {
                Health = 0;
                Death = true;
            }

            if (Health >3)
            {
                Health = 3;
            }

            animator.SetTrigger("Hit");
            UiManager.instance.UpdateHealth(Health);


        }
      
    }
}
