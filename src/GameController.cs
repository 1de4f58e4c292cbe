using UnityEngine;

/// <summary>
/// Stage state on the object tagged "GameController": the zombies stop once stageClear is set, and an attack
/// ends the player's life.
/// </summary>
public class GameController : MonoBehaviour {
	public bool stageClear;
	public bool life = true;
}
