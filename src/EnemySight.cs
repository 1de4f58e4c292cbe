using UnityEngine;
using System.Collections;

/// <summary>
/// Sets playerInSight from a raycast against the "Stage" layer; only a hit on the target itself
/// counts, so the target must be on that layer.
/// </summary>
public class EnemySight : MonoBehaviour {
    private float fieldOfViewAngle = 80f;
    //the number of degrees tha middle of the fileld of view cone is splayed betweeni.
    public float personalFieldOfViewAngle = 40f;
    //the number of degrees tha middle of the fileld of view cone is splayed betweeni.
    public float targetDistance = 9.0f;
    public int playerInSight;

    public Vector3 personalLastSighting;
    private SphereCollider col;							//a reference to the sphere collider trigger
    private GameObject player;
    private PlayerMove playerScript;
    public bool eventZombieIs = false;

    int stageMask;
    void Awake()
    {
        stageMask = LayerMask.GetMask("Stage");

        //setting the reference to the player
        if (eventZombieIs)
        {
            player = GameObject.FindGameObjectWithTag("EventTarget");
        }
        else
        {
            player = GameObject.FindGameObjectWithTag("Player");
            // Only the real player is expected to have PlayerMove; event targets skip this and the
            // running check.
            playerScript = player.GetComponent<PlayerMove>();

        }
        personalLastSighting = transform.position;
        // Random poll interval 0.9 to 1.09 seconds to spread zombies' checks across frames.
        float rnd = 0.9f + UnityEngine.Random.Range(0, 20) * 0.01f;
        StartCoroutine(CheckPlayer(rnd));


    }

    IEnumerator CheckPlayer(float waitTime)
    {
        while (true)
        {
            Vector3 direction = player.transform.position - transform.position;
            float angle = Vector3.Angle(direction, transform.forward);
            //if the angle between the forward vector of the enemy nd the vector between the player and the enemy is less than hal fof the fov...
            RaycastHit hit;
            // Cast from one unit above the zombie's pivot, limited to targetDistance (9 units by
            // default).
            if (Physics.Raycast(transform.position + transform.up, direction.normalized, out hit, targetDistance, stageMask))
            {   //...raycast siting in that direction
                //(or for all cases up from the floor, clips for uneven floors)...
                //if the ray connects with the player...
                if (hit.collider.gameObject == player)
                {
                    Vector3 playerLastPosition = player.transform.position;
                    playerLastPosition.y = 0;

                    // A running player is noticed at any angle in range, not only inside the view
                    // cone.
                    if (eventZombieIs == false && playerScript.isRunState)
                    {
                        playerInSight = 1;
                        personalLastSighting = player.transform.position;
                    }

                    // Half the angle on each side: with 80 degrees, within 40 degrees of forward.
                    if (angle < fieldOfViewAngle * 0.5f)
                    {
                        playerInSight = 1;
                        personalLastSighting = player.transform.position;
                    }

                    Vector3 playerDirection = transform.position - player.transform.position;
                    float playerAngle = Vector3.Angle(playerDirection, player.transform.forward);
                    float playerDistance = Vector3.Distance(transform.position, player.transform.position);
                    // Under 2 units wins over the other results because it is checked last.
                    if (playerDistance < 2.0f)
                    {
                        // Without a clear line of sight the value is left unchanged, so the last
                        // result persists.
                        playerInSight = 3;
                        personalLastSighting = player.transform.position;
                    }
                }
            }

            yield return new WaitForSeconds(waitTime);
        }
    }
}
