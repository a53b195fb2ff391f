/*
 * Defines the enemy state contract: EnterState runs once from TransitionState, and OnUpdate runs
 * each frame from EnemyController.Update. In patrol the enemy walks toward Point unless its
 * Animator is in idle. On arrival, re-entering patrol calls SwitchPoint, which turns the enemy
 * around. Any entry in attacklist switches it to the attack state.
 */
using UnityEngine;

public abstract class EnemyBaseState
{
    public abstract void EnterState(EnemyController enemy);
    public abstract void OnUpdate(EnemyController enemy);
}

public class PatrolState : EnemyBaseState
{
    public override void EnterState(EnemyController enemy)
    {
        enemy.animstate = 0;
        enemy.SwitchPoint();
    }

    public override void OnUpdate(EnemyController enemy)
    {
        if (enemy.anim.GetCurrentAnimatorStateInfo(0).IsName("idle")==false)
        {
            enemy.animstate = 1;
            enemy.Moveto();
        }
        
        if (Mathf.Abs(enemy.transform.position.x - enemy.Point.position.x) < 0.01f)
        {
            enemy.TransitionState(enemy.patrolState);
        }

        if (enemy.attacklist.Count > 0)
        {
            enemy.TransitionState(enemy.attackstate);
        }
    }
}
