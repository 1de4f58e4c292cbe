/*
 * Sets the EventLamp-tagged lamp's trigger flag while any collider stays in this trigger, starting
 * that lamp's countdown.
 */
using UnityEngine;

public class EventTriggerController : MonoBehaviour
{
    Lamp lamp;
    private GameObject eventTarget;

    void Start()
    {
        lamp = GameObject.FindGameObjectWithTag("EventLamp").GetComponent<Lamp>();
    }

    void OnTriggerStay(Collider other)
    {
        lamp.eventTriggerPass = true;
    }
}
