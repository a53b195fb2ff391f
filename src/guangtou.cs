/*
 * Enemy that takes damage directly: each hit lowers Health, sets it to 0 and marks death below 1,
 * and triggers the hit animation.
 */
using UnityEngine;

public class guangtou : EnemyController,IDamageable
{
    public void GetHit(float damage)
    {
        Health  -= damage;
        if (Health < 1)
        {
            Health = 0;
            Death = true;
        }
        anim.SetTrigger("hit");
    }
}
