/*
 * Level exit door: it registers with GameManager at Start with its collider disabled. Opendoor
 * plays the open animation and enables the collider. When the player enters it, GameManager runs
 * cunchu and then NextLevel.
 */
using UnityEngine;

public class chukou : MonoBehaviour
{
    private Animator anim;
    private BoxCollider2D box2d;
    // Start is called before the first frame update
    void Start()
    {
        GameManager.instance.Isdoor(this);
        anim = GetComponent<Animator>();
        box2d = GetComponent<BoxCollider2D>();
        box2d.enabled = false;
    }
    public void Opendoor()
    {
        anim.SetBool("open", true);
        box2d.enabled = true;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Debug.Log("进入门的范围");
            GameManager.instance.cunchu();
            GameManager.instance.NextLevel();
        }
    }
}
