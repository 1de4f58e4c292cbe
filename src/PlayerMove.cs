using UnityEngine;

/// <summary>
/// The player's script: a running player is noticed by the zombies at any angle.
/// </summary>
public class PlayerMove : MonoBehaviour {
	public bool isRunState;
}
