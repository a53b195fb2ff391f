/*
 * Enemy that takes damage like the others. Through Setoff it defuses the bomb it is targeting,
 * which requires Point to carry a Bomb.
 */
using UnityEngine;

public class huanggua : EnemyController,IDamageable
{
    public void GetHit(float damage)
    {

        Health -= damage;
        if (Health < 1)//death
        {
            Health = 0;
            Death = true;
        }
        anim.SetTrigger("hit");
    }

    public void Setoff()
    {
        Point.GetComponent<Bomb>().Turnoff();
    }
}
