/*
 * Every 3 seconds plays doorSound[1] and doorSound[0] alternately, starting with [1] because
 * soundFirstIs begins false; once eventEnd is set, as Stage31Event does, plays doorSound[2] once
 * instead.
 */
using UnityEngine;

public class Stage31DoorEvent : MonoBehaviour {

	AudioSource audio;

	public AudioClip[] doorSound;

	float timer;
	bool soundFirstIs;
	public bool eventEnd;
	bool endSound;
	
	void Start () {
		audio = GetComponent<AudioSource>();
		timer = 0;
	}

	void Update () {
		if(eventEnd){
			if(endSound==false){
				audio.PlayOneShot(doorSound[2],1);
				endSound = true;
			}
		}else{
			timer += Time.deltaTime;
			if(timer>3.0f){
				timer = 0;
				if(soundFirstIs){
					audio.PlayOneShot(doorSound[0],1);
					soundFirstIs = false;
				}else{
					audio.PlayOneShot(doorSound[1],1);
					soundFirstIs = true;
				}
			}
		}
	}
}
