/*
 * Runs a periodic check of this enemy against a target chosen in Awake by tag (EventTarget when
 * eventZombieIs is set, otherwise Player). CheckPlayer writes playerInSight and
 * personalLastSighting for other scripts to read, and bumping into a Door sets that door loose.
 */
using UnityEngine;
using System.Collections;

public partial class Enemy3Sight : MonoBehaviour
{
    public float personalFieldOfViewAngle = 40f;

    public GameObject checkPrint;


    void Awake()
    {
        stageMask = LayerMask.GetMask("Stage");
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        if (eventZombieIs)
        {
            player = GameObject.FindGameObjectWithTag("EventTarget");
        }
        else
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        gController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        personalLastSighting = transform.position;
        // The first pass runs at once inside StartCoroutine, then repeats every 1.0 s; the loop
        // has no exit.
        StartCoroutine(CheckPlayer(1.0f));
    }

    private void OnCollisionEnter(Collision other)
    {
        Debug.Log(other.gameObject.tag);
        if (other.gameObject.tag.CompareTo("Door") == 0)
        {
            other.gameObject.GetComponent<DoorOpenClose>().enabled = false;
            // Clearing every constraint lets the door's rigidbody move and rotate freely under the
            // collision.
            other.rigidbody.constraints = RigidbodyConstraints.None;
            other.gameObject.GetComponent<MoveAudioPlayer>().eventIs = false;
        }
    }

    IEnumerator CheckPlayer(float waitTime)
    {
        while (true)
        {
            Vector3 direction = player.transform.position - transform.position;
            float angle = Vector3.Angle(direction, transform.forward);
            // Reset to 1 every poll, so a 0 or 2 set elsewhere lasts at most one interval.
            playerInSight = 1;

            Vector3 playerDirection = transform.position - player.transform.position;
            float playerAngle = Vector3.Angle(playerDirection, player.transform.forward);
            float playerDistance = Vector3.Distance(transform.position, player.transform.position);
            // Distance alone sets state 3, with no angle or line-of-sight test: at 2.5 units it
            // becomes 3, at 3.0 it stays 1.
            if (playerDistance < 3.0f)
            {
                playerInSight = 3;
            }
            Vector3 playerLastPosition = player.transform.position;
            playerLastPosition.y = 0;
            // The full position, height included, is stored on every poll whether or not the
            // target is near.
            personalLastSighting = player.transform.position;

            yield return new WaitForSeconds(waitTime);
        }
    }
}
