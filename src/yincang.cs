using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class yincang : MonoBehaviour
{
    public GameObject box;
    Animator anim;
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("da le");
            StartCoroutine(spikeAttack());
        }
    }

    IEnumerator spikeAttack()
    {
        //Start the attack after the delay
        yield return new WaitForSeconds(time);
        //Trigger the attack for the animator
        anim.SetTrigger("attackk");

        //Start the spike prefab which will be the attack
        Instantiate(box, transform.position, Quaternion.identity);
    }
}
