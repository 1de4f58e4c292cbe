using UnityEngine;

/// <summary>
/// A door's moving sound; a zombie that bumps the door clears eventIs.
/// </summary>
public class MoveAudioPlayer : MonoBehaviour {
	public bool eventIs;
}
