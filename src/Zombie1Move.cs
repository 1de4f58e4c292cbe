/*
 * Two coroutines share monsterState. CheckMonsterState turns the player's distance into idle,
 * trace or attack every 0.2 s, and MonsterAction applies the current state to the NavMeshAgent
 * every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Zombie1Move : MonoBehaviour
{
    public enum MonsterState { idle, trace, attack, die };
    public MonsterState monsterState;
    private Transform monsterTr;
    private Transform playerTr;
    private NavMeshAgent nvAgent;

    // 몬스터의 추적 및 공격 사거리 변수

    private bool isDie = false;   // 몬스터의 사망 여부
    private float traceDist = 10.0f;      // 몬스터의 추적 사거리
    private float attackDist = 0.4f;       // 몬스터의 공격 사거리

    void Start()
    {
        monsterTr = this.gameObject.GetComponent<Transform>();
        playerTr = GameObject.FindWithTag("Player").GetComponent<Transform>();
        nvAgent = this.gameObject.GetComponent<NavMeshAgent>();

        
        StartCoroutine(CheckMonsterState());
        
        StartCoroutine(MonsterAction());
    }

    IEnumerator CheckMonsterState()
    {
       
        while (!isDie)
        {
            // The wait comes before the first check, so for the first 0.2 s monsterState keeps its
            // serialized value and MonsterAction acts on that.
            yield return new WaitForSeconds(0.2f);
            
            float dist = Vector3.Distance(playerTr.position, monsterTr.position);

            // Attack is tested first because its range lies inside the trace range; for example, a
            // distance of 0.3 gives attack, 5 gives trace and 12 gives idle.
            if (dist <= attackDist)
            {
                monsterState = MonsterState.attack;
            }
            else if (dist <= traceDist)
            {
                monsterState = MonsterState.trace;
            }
            else
            {
                monsterState = MonsterState.idle;
            }
        }
    }

    
    IEnumerator MonsterAction()
    {
        while (!isDie)
        {
            switch (monsterState)
            {
                case MonsterState.idle:
                    nvAgent.Stop();
                    break;

                case MonsterState.trace:
                    // The destination is refreshed every frame, so the agent keeps following a
                    // player who moves.
                    nvAgent.destination = playerTr.position;
                    nvAgent.Resume();
                    break;

                case MonsterState.attack:
                    // The agent is halted here as it is in idle, so it stands still once it is
                    // within 0.4 units.
                    nvAgent.Stop();
                    break;
            }
            yield return null;
        }
    }

}
