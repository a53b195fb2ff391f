/*
 * A timed bomb: once waittime seconds have passed since strattime, Update sets the Animator's boom
 * flag. Explotion, which nothing here calls itself, pushes each Rigidbody2D on the layer mask
 * within radius away and upward, relights defused bombs, and damages tagged targets. Turnoff plays
 * the mie state and moves the bomb to the people layer. Turnon resets strattime, plays flash and
 * returns it to the boom layer, so the countdown restarts in full.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    private Animator anim;
    private Collider2D coll;
    private Rigidbody2D rd;
    public float strattime;
    public float waittime;
    public float boomfroce;
    [Header("Check")]
    public float radius;
    public LayerMask layer;

    public bool bboom;

    public Transform transformposition;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        coll = GetComponent<Collider2D>();
        rd = GetComponent<Rigidbody2D>();

        strattime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown is checked only while the bomb is outside the mie state.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("mie")==false)
        {
            // Example: strattime 2.0 and waittime 3.0 set boom on the first frame after Time.time
            // passes 5.0. Nothing here clears bboom afterwards.
            if (Time.time > strattime + waittime)
            {
                bboom = true;
                anim.SetBool("boom", bboom);
            }


        }
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position,radius);
    }

    public void Explotion()
    {
        // Disabled colliders are left out of physics queries, so the overlap below does not return
        // this bomb itself.
        coll.enabled = false;
        Collider2D[] targets = Physics2D.OverlapCircleAll(transform.position, radius, layer);
        rd.gravityScale = 0;
        foreach (var target in targets)
        {
            // Example: a target 1 unit to the left gives offset=(1,0), so the push is
            // (-1,1)*boomfroce, away and upward.
            Vector3 offset = transform.position - target.transform.position;
            target.GetComponent<Rigidbody2D>().AddForce((-offset+Vector3.up) *boomfroce, ForceMode2D.Impulse);

            // Only a bomb sitting in mie is relit, through Turnon. A bomb still counting down is
            // only pushed.
            if (target.CompareTag("bomb") && target.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("mie"))
            {
                target.GetComponent<Bomb>().Turnon();
            }

            // Player-tagged targets lose 1 health and people-tagged ones lose 4, through their
            // IDamageable component.
            if (target.CompareTag("Player") )
            {
                target.GetComponent<IDamageable>().GetHit(1);
            }

            if (target.CompareTag("people"))
            {
                target.GetComponent<IDamageable>().GetHit(4);
            }
        }

    }

    public void Destorythis()
    {
        Destroy(gameObject);
    }

    public void Turnoff()
    {
        anim.Play("mie");
        // Moving the bomb to the people layer changes which layer masks and triggers see it, and
        // Turnon moves it back to boom.
        gameObject.layer = LayerMask.NameToLayer("people");
    }

    public void Turnon()
    {
        strattime = Time.time;
        anim.Play("flash");
        gameObject.layer = LayerMask.NameToLayer("boom");
    }
}
