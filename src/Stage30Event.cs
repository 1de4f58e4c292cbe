/*
 * Once any collider stays in this trigger, plays the attached sound once, flickers the player's
 * child light for one second, then deactivates this object.
 */
using UnityEngine;

public class Stage30Event : MonoBehaviour {
	
	Light playerLight;
	AudioSource audio;
	bool isInTrigger;
	bool soundPlayIs;
	
	float timer;
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		playerLight = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Light>();
		timer = 0;
		soundPlayIs = false;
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
			// Thresholds are checked from latest down, so each frame falls into one step: at timer
			// 0.4, intensity is 1; past 1.0 s the object deactivates, ending Update.
			if(timer>1.0f){
				this.gameObject.SetActive(false);
			}else if(timer>0.8f){
				playerLight.intensity = 0;
			}else if(timer>0.5f){
				playerLight.intensity = 2;
			}else if(timer>0.3f){
				playerLight.intensity = 1;
			}else if(timer>0.2f){
				playerLight.intensity = 4;
			}else{
				playerLight.intensity = 2;
			}
		}
	}
}
