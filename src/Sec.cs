/*
 * Shows the seconds elapsed since start on this object's Text as minutes : seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sec : MonoBehaviour
{
    private float sec;
    private Text clock;
    private string timeStr;

    void Start()
    {
        sec = 0.0f;
        clock = this.GetComponent<Text>();
    }

    void Update()
    {
        sec += Time.deltaTime;
        // Seconds are not zero-padded, so 65.7 s shows as 1 : 5.
        timeStr = (int)(sec / 60.0f) + " : " + (int)(sec % 60.0f);
        clock.text = timeStr;
    }
}
