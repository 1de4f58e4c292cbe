using UnityEngine;

/// <summary>
/// On the camera: while eventIs is set, a stage event holds the camera at eventTargetPosition.
/// </summary>
public class CameraMove : MonoBehaviour {
	public bool eventIs;
	public Vector3 eventTargetPosition;

	void Update () {
		if(eventIs){
			transform.position = eventTargetPosition;
		}
	}
}
