using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Drives one zombie from EnemySight.playerInSight: 1 chase, 2 back off, 3 attack, otherwise patrol
/// or stand still.
/// </summary>
public class EnemyAI : MonoBehaviour {
    private float moveSpeed = 1.3f;
    public float patrolSpeed = 2f;
    //the speed the enemy moves when patrolling
    public float chaseSpeed = 5f;
    //the speed the enemy mocves when chasing
    public float chaseWaitTime = 5f;
    //the amount of time the enemy waits when the player has been out of sight
    public float patrolWaitTime = 1f;
    //the number of seconds the eneming waits when reaching a way point
    public Transform[] patrolWayPoints; //an array to store all the way points

    public enum MonsterState { idle, trace, attack, die };

    private EnemySight enemySight;
    // a reference to the emeySight script
    private NavMeshAgent nav; //a reference to the nav mesh agent component
    private Transform player; //a reference to the player transform component
    private float chaseTimer; //the timer for when the enemy stops chasing
    private float patrolTimer; //the timer for how long the enemy waits
    private int wayPointIndex; // an index to the way point we are moving to

    private Animator anim;
    private AudioSource audio;
    public AudioClip[] zombieAudio;

    GameController gController;
    bool AttackIs;
    int beforePlayerInSight;

    bool shineIs;
    float shineTimer;
    float timer;
    void Awake()
    {
        enemySight = GetComponent<EnemySight>();
        nav = GetComponent<NavMeshAgent>();
        // Chase speed comes from the private moveSpeed (1.3), not from patrolSpeed or chaseSpeed.
        nav.speed = moveSpeed;
        if (enemySight.eventZombieIs)
        {
            player = GameObject.FindGameObjectWithTag("EventTarget").transform;
        }
        else
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        anim = GetComponent<Animator>();
        audio = GetComponent<AudioSource>();
        // Starting at 10 (above the 6-second threshold) makes the first groan play on the first
        // frame of any state.
        timer = 10.0f;
        gController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        AttackIs = false;
    }

    void Start()
    {
        StartCoroutine(DelayStartAnimation());
    }

    IEnumerator DelayStartAnimation()
    {
        // Random 0 to 1.99 seconds in 0.01 steps so several zombies don't animate in lockstep.
        float delayTime = UnityEngine.Random.Range(0, 200) * 0.01f;
        yield return new WaitForSeconds(delayTime);
        anim.Play(0);
    }

    void Update()
    {
        // Once Attack has run, AttackIs stays true and this script stops updating the zombie for
        // good.
        if (AttackIs == false && gController.stageClear == false)
        {
            // On a sight change the sound timer is reset to 10 and current audio cut, so the new
            // state's sound plays at once.
            if (beforePlayerInSight!=enemySight.playerInSight)
            {
                timer = 10.0f;
                beforePlayerInSight = enemySight.playerInSight;
                audio.Stop();
            }
            // While shineIs is set, BackMoving keeps running whatever the sight value, until its
            // 2-second timer clears it.
            if (shineIs == false)
            {
                if (enemySight.playerInSight == 1)//the player in sight <Moving>
                {
                    Moving();
                }
                else if (enemySight.playerInSight == 2)
                {// when the player ignore zombie, the zombie regain attraction
                    BackMoving();
                }
                else if (enemySight.playerInSight == 3)//dying at close range, attack <Attack>
                {
                    Attack();
                }
                else if (patrolWayPoints.Length > 0)//playerInSight==false, patrol
                {
                    Patrolling();
                }
                else// <Stop>
                {
                    Stop();
                }
            }
            else
            {
                BackMoving();
            }
        }
    }

    void Attack()
    {
        if (gController.life)
        {
            // Turns the player to face the zombie at the player's own height so the view doesn't
            // tilt.
            player.LookAt(new Vector3(transform.position.x, player.position.y, transform.position.z));
            if(enemySight.eventZombieIs)
            {
                // zombieAudio needs at least 4 clips for event zombies.
                audio.PlayOneShot(zombieAudio[3], 1.0f);
            }
        }
        Vector3 target = player.position + player.forward;

        nav.destination = target;
        nav.speed = 2f;//Maintain a speed of 2 only for the enemy
        nav.Resume();
        anim.SetBool("AttackIs", true);
        if (!enemySight.eventZombieIs)
        {
            // Non-event zombies end the player's life on first contact; event zombies only play
            // sound.
            gController.life = false;
        }
        AttackIs = true;
    }

    void BackMoving()
    {
        if (!shineIs)
        {
            shineIs = true;
        }
        // Backs off 0.01 units per frame by moving the transform directly with the agent stopped,
        // so the speed depends on frame rate.
        Vector3 target = transform.position + transform.forward * -0.01f;

        nav.Stop();
        transform.position = target;
        anim.SetInteger("ZombieStatus", 2);
        timer += Time.deltaTime;
        if (timer >= 6.0)
        {
            audio.PlayOneShot(zombieAudio[0], 1.0f);
            timer = 0.0f;
        }
        shineTimer += Time.deltaTime;
        if (shineTimer >= 2.0f)
        {
            shineIs = false;
            shineTimer = 0.0f;
            // After 2 seconds of backing off the zombie is set to chase again.
            enemySight.playerInSight = 1;
        }
    }

    void Stop()
    {
        anim.SetInteger("ZombieStatus", 0);
        nav.Stop();
        timer += Time.deltaTime;
        if (timer >= 6.0)
        {
            audio.PlayOneShot(zombieAudio[0], 1.0f);
            timer = 0.0f;
        }
    }
    void Moving()
    {
        nav.speed = moveSpeed;
        anim.SetInteger("ZombieStatus", 1);
        nav.destination = enemySight.personalLastSighting;
        nav.Resume();
        timer += Time.deltaTime;
        if (timer >= 6.0)
        {
            audio.PlayOneShot(zombieAudio[1], 1.0f);
            timer = 0.0f;
        }
        float distance = Vector3.Distance(transform.position, enemySight.personalLastSighting);
        if(distance< 0.5f)
        {
            // Reaching within 0.5 units of the last sighting clears sight, so the zombie falls
            // back to patrol or stop until the next poll.
            enemySight.playerInSight = 0;
        }
    }

    void Patrolling()
    {
        // Patrol uses 80% of moveSpeed, e.g. 1.3 * 0.8 = 1.04.
        nav.speed = moveSpeed*0.8f;
        anim.SetInteger("ZombieStatus", 1);
        timer += Time.deltaTime;
        if (timer >= 6.0)
        {
            audio.PlayOneShot(zombieAudio[0], 1.0f);
            timer = 0.0f;
        }
        float distance = Vector3.Distance(transform.position, patrolWayPoints[wayPointIndex].position);
        if (distance < 0.5f)
        {
            patrolTimer += Time.deltaTime;
            // The zombie must stay within 0.5 units for patrolWaitTime seconds; leaving the radius
            // resets the wait.
            if (patrolTimer >= patrolWaitTime)
            {
                // Wraps to the first waypoint after the last, so patrols loop.
                if (wayPointIndex == patrolWayPoints.Length - 1)
                {
                    wayPointIndex = 0;
                }
                else {
                    wayPointIndex++;
                }
                patrolTimer = 0f;
            }
        }
        else
        {
            patrolTimer = 0f;
        }
        nav.destination = patrolWayPoints[wayPointIndex].position;
    }

}
