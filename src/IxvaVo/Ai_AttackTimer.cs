/*
 * Wait_And_Attack is a coroutine that waits timeBetweenAttacks seconds on each loop. can_attack is
 * never cleared, so it loops until the coroutine is stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxvaVo
{
    public class Ai_AttackTimer : MonoBehaviour
    {
        IEnumerator Wait_And_Attack(int timeBetweenAttacks)
        {
            bool can_attack = true;

            while (can_attack)
            {
                yield return new WaitForSeconds(timeBetweenAttacks);
            }
        }
    }
}
