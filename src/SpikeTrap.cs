using UnityEngine;

public class SpikeTrap : MonoBehaviour
{
    Animator anim;
    BoxCollider2D box;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        box = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            anim.SetTrigger("stand");
        }
        
    }
    void Disablebox(){
        box.enabled = false;
    }
    void Destor(){
        Destroy(gameObject);
    }
}
