/*
 * Attack state for enemies: on entry it aims at attacklist[0]. Each frame it picks the target
 * closest in x, uses Attack on the player or SkillAttack on a bomb, and moves toward it. It does
 * nothing while the enemy holds a bomb and returns to patrol when attacklist is empty.
 */
using UnityEngine;

public class attackstate : EnemyBaseState
{
    public override void EnterState(EnemyController enemy)
    {
        enemy.animstate = 2;

        // attacklist must not be empty here, and PatrolState checks this before switching.
        enemy.Point = enemy.attacklist[0];
        
    }

    public override void OnUpdate(EnemyController enemy)
    {
        if (enemy.hasbomb == true)
        {
            return;
        }
        if (enemy.attacklist.Count == 0)
        {
            enemy.TransitionState(enemy.patrolState);
        }
        
        if (enemy.attacklist.Count > 1)//follow the nearest target
        {
            for (int index = 0; index < enemy.attacklist.Count; index++)
            {
                // Example: enemy at x 0, Point at 5, entries at 3 and -2: the entry at 3 replaces
                // Point because 3 is less than 5, then the entry at -2 replaces it because 2 is
                // less than 3.
                if (Mathf.Abs(enemy.transform.position.x - enemy.attacklist[index].position.x) <
                    Mathf.Abs(enemy.transform.position.x - enemy.Point.position.x))
                {
                    enemy.Point = enemy.attacklist[index];
                }
            }
        }

        if (enemy.attacklist.Count == 1)
        {
            enemy.Point = enemy.attacklist[0];
        }

        if (enemy.Point.CompareTag("Player")==true)
        {
            enemy.Attack();
        }

        if (enemy.Point.CompareTag("bomb"))
        {
            enemy.SkillAttack();
        }
        
        enemy.Moveto();
       
    }
}
