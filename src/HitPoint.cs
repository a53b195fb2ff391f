/*
 * Attack hitbox: on trigger contact it picks a push direction away from its own position in x. It
 * knocks back the player and takes 1 health, and knocks back bombs only when bombAvitable is set.
 * The impulse is (dir, 1) times force.
 */
using UnityEngine;

public class HitPoint : MonoBehaviour
{
    public bool bombAvitable;
    public float force;
    private int dir;

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Equal x positions count as right, with dir set to 1.
        if (transform.position.x>other.transform.position.x)
            dir = -1;
        else
            dir = 1;


        if( other.CompareTag("Player")==true)
        {
          
            Debug.Log("da le");
            other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(dir, 1) * force , ForceMode2D.Impulse);
            other.GetComponent<IDamageable>().GetHit(1);
        }


        if (other.CompareTag("bomb")==true)
        {
            if (bombAvitable == true)
            {
                other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(dir, 1) * force,  ForceMode2D.Impulse);
            }

        }
    }
}
