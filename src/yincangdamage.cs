using UnityEngine;

public class yincangdamage : MonoBehaviour
{
    public float destorytime;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, destorytime);

    }
   
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("da le");
            other.GetComponent<IDamageable>().GetHit(1);
        }

    }
}
