/*
 * Pulses the object's scale once, from a start scale up to 1.5 times it over overTime seconds and
 * back again. The start scale is optionally multiplied by amount first.
 */
using UnityEngine;
using System.Collections;

public class lerpScale : MonoBehaviour {
    public Vector3 source;
    public Vector3 target;
    public float overTime;
    public bool toincrease;
    public float amount;
    // Use this for initialization
    void Start () {
        source = transform.localScale;
        if (toincrease == true)
        {
            // Example: a scale of (1,1,1) with amount 2 gives source (2,2,2) and target (3,3,3),
            // so the first frame jumps to 2 before growing.
            source.x = source.x * amount;
            source.y = source.y * amount;
            source.z = source.z * amount;
        }
        target.x = source.x *1.5f;
        target.y = source.y * 1.5f;
        target.z = source.z * 1.5f;
        StartCoroutine(lerp(1));
	}

    IEnumerator lerp(float a)
    {
        float startTime = Time.time;
        // Each loop lasts overTime seconds of game time; with overTime zero or below, neither loop
        // runs and the scale stays unchanged.
        while (Time.time < startTime + overTime)
        {
            transform.localScale = Vector3.Lerp(source, target, (Time.time - startTime)/overTime);
            yield return null;
        }
        startTime = Time.time;
        while (Time.time < startTime + overTime)
        {
            transform.localScale = Vector3.Lerp(target, source, (Time.time - startTime) / overTime);
            yield return null;
        }
        
        yield return null;
    }}
