/*
 * Flags the GameController's stageClear while the Player-tagged collider stays in this trigger.
 */
using UnityEngine;

public class StageClearController : MonoBehaviour
{
    private GameController gController;
    private Collider player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Collider>();
        gController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    void OnTriggerStay(Collider other)
    {
        // Compares against the cached collider, so other objects in the trigger are ignored.
        if (other == player)
        {
            gController.stageClear = true;
        }
    }
}
