/*
 * Lets a button switch between the NewLight object and the player's own Light, keeping exactly one
 * of them on.
 */
using UnityEngine;

public class lightChangeScript : MonoBehaviour {
    GameObject player;
    Light playerLight;
    GameObject newLight;
    bool newLightIs = true;

    // Use this for initialization
    void Start () {
	player = GameObject.FindGameObjectWithTag("Player");
	playerLight = player.GetComponent<Light>();
	newLight = GameObject.FindGameObjectWithTag("NewLight");
	}

/// <summary>
/// newLightIs starts as true, so the first click turns the new light off and the player's light on.
/// </summary>
public void OnClickStartBtn()
    {
        newLightIs = !newLightIs;
        if (newLightIs == true)
        {
            newLight.SetActive(true);
	        playerLight.enabled = false;
        }
        else
        {
            newLight.SetActive(false);
            playerLight.enabled = true;
        }
    }


// Update is called once per frame
void Update ()
	{

    }
}
