/*
 * Damage contract; yincangdamage calls GetHit(1) on a touching Player's component.
 */
using UnityEngine;

public interface IDamageable
{
    void GetHit(float damage);
}
