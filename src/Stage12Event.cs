/*
 * Each physics step any collider stays in this trigger, the EventTarget-tagged object is pinned to
 * height zero, keeping x and z.
 */
using UnityEngine;

public class Stage12Event : MonoBehaviour {
	
	public GameObject eventTarget;
	
	void Start () {
		eventTarget = GameObject.FindGameObjectWithTag("EventTarget");
	}
	
	void OnTriggerStay (Collider other) {
		eventTarget.transform.position = 
			new Vector3(eventTarget.transform.position.x, 0.0f, eventTarget.transform.position.z);
	}
}
