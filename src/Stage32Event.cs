/*
 * Once any collider stays in this trigger, turns the player toward this object for half a second,
 * then rotates eventObject toward Euler (0,0,90) with its box collider off, playing the sound once
 * at 0.7 s.
 */
using UnityEngine;

public class Stage32Event : MonoBehaviour {

	public GameObject eventObject;
	GameObject player;
	AudioSource audio;
	
	Quaternion doorOriginRotation, doorDownRotation;

	bool isInTrigger;
	bool soundPlayIs;

	float timer;
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		player = GameObject.FindGameObjectWithTag ("Player");
		timer = 0;
		doorOriginRotation = eventObject.transform.rotation;
		doorDownRotation = Quaternion.Euler(0, 0, 90);
	}
	
	void OnTriggerStay (Collider other) {
		isInTrigger = true;
	}
	
	void Update () {
		if(isInTrigger){
			timer += Time.deltaTime;
			if(timer>0.7f && soundPlayIs==false){
				soundPlayIs = true;
				audio.Play();
			}
			if(timer>0.5f){
				eventObject.GetComponent<BoxCollider>().enabled = false;
				// The factor reaches 1 near 0.83 s; Slerp clamps after that.
				eventObject.transform.rotation = Quaternion.Slerp(doorOriginRotation, doorDownRotation, (timer-0.5f)*3);
			}else{
				// The target keeps the player's own y, so the player turns only about the vertical
				// axis.
				player.transform.LookAt(new Vector3(this.transform.position.x, player.transform.position.y, this.transform.position.z));
			}
		}
	}
}
