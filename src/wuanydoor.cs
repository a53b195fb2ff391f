/*
 * Door that sets its open animation at start and advances GameManager's level when a Player
 * enters.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class wuanydoor : MonoBehaviour
{
    Animator anim;
    BoxCollider2D box2d;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        box2d = GetComponent<BoxCollider2D>();
        anim.SetBool("open", true);
        box2d.enabled = true;
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Debug.Log("进入门的范围");
            GameManager.instance.NextLevel();
            // Every Player-tagged entry repeats both calls, NextLevel first, then cunchu.
            GameManager.instance.cunchu();
        }
    }
}
