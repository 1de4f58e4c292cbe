/*
 * Flickers a Light at random intervals and, for a positive onTime, hides the object once elapsed
 * time passes it; an event lamp counts only after its trigger flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Lamp : MonoBehaviour
{
    private Light lamp;
    public float onTime;
    private bool IsLampOn = true;
    private float leftTime;
    public bool eventLampIs;
    public bool eventTriggerPass;
    private float delayTime;
    private int shine;

    void Start()
    {
        lamp = GetComponent<Light>();
        leftTime = 0.0f;
        StartCoroutine(Animation());
        eventTriggerPass = false;
    }

    IEnumerator Animation()
    {
        while (true)
        {
            shine = Random.Range(0, 20);
            // Integer Range(0, 20) yields 0 to 19, so intensity runs from 0.0 to 1.9.
            lamp.intensity = shine * 0.1f;
            delayTime = Random.Range(10, 40);
            // A delayTime of 10 to 39 gives waits of 0.10 to 0.39 seconds.
            yield return new WaitForSeconds(delayTime*0.01f);
        }
    }

    void Update()
    {
        // A zero or negative onTime keeps the lamp on forever.
        if(onTime > 0.0f)
        {
            // A plain lamp counts from the start, an event lamp once its trigger has been passed.
            if (!eventLampIs || eventTriggerPass)
            {
                leftTime += Time.deltaTime;
            }
            if (leftTime > onTime)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
