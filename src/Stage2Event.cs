/*
 * Sets the tutor animator's tutorNo to 2 at start, then to 0 while the player's collider stays in
 * this trigger.
 */
using UnityEngine;

public class Stage2Event : MonoBehaviour {
	
	public GameObject tutor1;
	public GameObject player;
	
	void Start ()
	{
		tutor1.GetComponent<Animator>().SetInteger("tutorNo", 2);
	}
	
	void OnTriggerStay (Collider other)
	{
		if(other==player.GetComponent<Collider>())
		{
			tutor1.GetComponent<Animator>().SetInteger("tutorNo", 0);
		}
	}
}
