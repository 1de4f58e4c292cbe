/*
 * Resets this object's world rotation to identity on every physics step.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSoundListener : MonoBehaviour
{
    void FixedUpdate()
    {
        this.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    }
}
