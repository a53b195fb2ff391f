/*
 * Enemy that takes hits like the others. Through Grow it defuses and hides the bomb it targets,
 * then multiplies its scale and Health by fangda. Example: fangda 1.2 turns Health 10 into 12.
 */
using UnityEngine;

public class whale : EnemyController,IDamageable
{
    public float fangda;
    public Transform scaleTarget;
    public void GetHit(float damage)
    {
        Health -= damage;
        if (Health < 1)
        {
            Health = 0;
            Death = true;
        }

        anim.SetTrigger("hit");
        
        

        if (scaleTarget.localScale.y < -3)
        {
            gameObject.SetActive(true);
        }
    }

    public void Grow()
    {
        Point.GetComponent<Bomb>().Turnoff();
        Point.gameObject.SetActive(false);
        transform.localScale *= fangda;
        Health *= fangda;
        
    }
}
