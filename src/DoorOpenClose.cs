using UnityEngine;

/// <summary>
/// A door's open and close script; a zombie that bumps the door disables it.
/// </summary>
public class DoorOpenClose : MonoBehaviour {
}
