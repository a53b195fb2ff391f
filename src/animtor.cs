using UnityEngine;

/// <summary>
/// Copies the player's velocity and ground/jump flags into Animator parameters each frame. Needs
/// PlayerController on the same object.
/// </summary>
public class animtor : MonoBehaviour
{
    private Animator anim;
    private Rigidbody2D rb;
    private PlayerController player;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        player = GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetFloat("Speed", Mathf.Abs(rb.velocity.x) );
        anim.SetFloat("Y", rb.velocity.y);
        anim.SetBool("Jump", player.isJumping);

        anim.SetBool("ground", player.isGround);

    }
}
