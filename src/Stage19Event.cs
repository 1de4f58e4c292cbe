/*
 * At start, sets the tutor animator's tutorNo parameter to 3.
 */
using UnityEngine;

public class Stage19Event : MonoBehaviour {
	
	public GameObject tutor1;
	
	void Start () {
		tutor1.GetComponent<Animator>().SetInteger("tutorNo", 3);
	}
}
