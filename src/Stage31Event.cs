/*
 * Runs a one-shot scene once any collider stays in this trigger: it plays the attached sound,
 * flickers the player's light, points CameraMove at a marker, swings the door down, dims two
 * lights, then frees the camera and disables itself. One timer drives it, and the else-if chain
 * runs from the latest stage back so each frame lands in one stage.
 */
using UnityEngine;

public class Stage31Event : MonoBehaviour {

	public GameObject eventDoor;
	Light playerLight;
	AudioSource audio;

	Vector3 doorOriginPosition, doorDownPosition;
	Quaternion doorOriginRotation, doorDownRotation;

	public GameObject camera;
	public GameObject cameraMoveEventPosition;
	CameraMove cameraEvent;

	public GameObject light1, light2;

	bool isInTrigger;
	bool soundPlayIs;

	float timer;
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		playerLight = GameObject.FindGameObjectWithTag ("Player").GetComponentInChildren<Light>();
		timer = 0;
		doorOriginPosition = eventDoor.transform.position;
		// The fallen pose sits 1.5 units along the door's forward and one unit down from its
		// start.
		doorDownPosition = eventDoor.transform.position + 1.5f * eventDoor.transform.forward - eventDoor.transform.up;
		doorOriginRotation = eventDoor.transform.rotation;
		doorDownRotation = Quaternion.Euler(90, 90, 0);

		cameraEvent = camera.GetComponent<CameraMove>();
	}
	
	void OnTriggerStay (Collider other) {
		isInTrigger = true;
	}
	
	void Update () {
		if(isInTrigger){
			if(soundPlayIs==false){
				soundPlayIs = true;
				audio.Play();
			}
			timer += Time.deltaTime;

			if(timer>3.3f){
				eventDoor.GetComponent<Stage31DoorEvent>().eventEnd = true;
			}
			
			if(timer>6.0f){
				cameraEvent.eventIs = false;
				this.gameObject.SetActive(false);
			}else if(timer>5.0f){
				// At timer 5.5 both lights are at 0.5, reaching 0 at 6.
				light1.GetComponent<Light>().intensity = Mathf.Lerp(1, 0, timer-5.0f);
				light2.GetComponent<Light>().intensity = Mathf.Lerp(1, 0, timer-5.0f);
			}else if(timer>3.0f){
				eventDoor.GetComponent<BoxCollider>().enabled = false;
				// The factor (timer-3)*3 reaches 1 near 3.33 s; Slerp clamps, so the door holds
				// the fallen pose until 5 s.
				eventDoor.transform.position = Vector3.Slerp (doorOriginPosition, doorDownPosition, (timer-3.0f)*3);
				eventDoor.transform.rotation = Quaternion.Slerp(doorOriginRotation, doorDownRotation, (timer-3.0f)*3);
			}else if(timer>1.5f){
				cameraEvent.eventIs = true;
				cameraEvent.eventTargetPosition = cameraMoveEventPosition.transform.position;
			}else if(timer>1){
			}else if(timer>0.8f){
				playerLight.intensity = 6;
			}else if(timer>0.5f){
				playerLight.intensity = 0;
			}else if(timer>0.3f){
				playerLight.intensity = 3;
			}else if(timer>0.2f){
				playerLight.intensity = 1;
			}else{
				playerLight.intensity = 4;
			}
		}
	}
}
