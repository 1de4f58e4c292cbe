/*
 * When any collider enters this trigger, the player turns to face this object and the entering
 * object is held at its entry position every frame while the hold animation plays, then released
 * after about three seconds.
 */
using UnityEngine;

public class Enemy4AI : MonoBehaviour {
	GameObject lockObject;
	Vector3 lockPosition;
	Animator anim;
	Transform player;
	float timer;
	bool left;
	bool lockMove;
	Vector3 targetPosition;


	// Use this for initialization
	void Start () {
		timer = 0.0f;
		lockObject = null;
		anim = GetComponent<Animator> ();
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		left = false;
		lockMove = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (lockObject != null) {
			timer += Time.deltaTime;
			lockObject.transform.position = lockPosition;
			if (timer > 3.0f) {
				anim.SetBool("hold",false);
				lockObject=null;
				timer=0.0f;
			}
		}
	}

	void OnTriggerEnter(Collider other){
		player.LookAt(transform.position);
		lockMove = false;
		// A second entry during a hold swaps the held object without resetting timer.
		lockObject = other.gameObject;
		lockPosition = lockObject.transform.position;
		anim.SetBool ("hold", true);
		Debug.Log ("OnTriggerEnter");
	}
}
