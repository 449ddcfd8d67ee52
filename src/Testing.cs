/*
 * Debug helper driven by inspector toggles. setpref writes N, A and CA to their food prefs, and
 * getStart reloads all four fields from prefs. testlerp runs a scale animation from source to
 * target and back, over overTime seconds each way. Each toggle clears itself so that it acts once.
 */
using UnityEngine;
using System.Collections;

public class Testing : MonoBehaviour {

    public InteractiveConsole inter;
  public int N;
  public int A;
  public int CA;
  public int noads;
  public bool getStart = false;
  public bool setpref = false;
  public bool testlerp = false;
  public Vector3 source;
  public Vector3 target;
  public float overTime;
  void Start () {
    N = PlayerPrefs.GetInt("foodN");
    A = PlayerPrefs.GetInt("foodA");
    CA = PlayerPrefs.GetInt("foodCA");
    noads = PlayerPrefs.GetInt("noads");
	}

  void aaa(){
    inter.myFbLogIn();
  }

  // Update is called once per frame
  void Update () {
    if(setpref)
    {
      PlayerPrefs.SetInt("foodN",N);
      PlayerPrefs.SetInt("foodA",A);
      PlayerPrefs.SetInt("foodCA",CA);
      // Reads noads back, using the current field as the default when the key is missing; it does
      // not write the value.
      noads = PlayerPrefs.GetInt("noads",noads);
      setpref = false;
    }

    if (getStart)
    {
      Start();
      getStart = false;
    }
    if (testlerp)
    {
      StartCoroutine(lerpScale(1));		
    }


	}


IEnumerator lerpScale(float a)
{
    // Clearing the flag first stops Update from starting another coroutine on the next frame.
    testlerp = false;
    float startTime = Time.time;
    while (Time.time < startTime + overTime)
    {
        transform.localScale = Vector3.Lerp(source, target, (Time.time - startTime) / overTime);
        yield return null;
    }
    Debug.Log("finish lerp");
    startTime = Time.time;
    while (Time.time < startTime + overTime)
    {
        transform.localScale = Vector3.Lerp(target, source, (Time.time - startTime) / overTime);
        yield return null;
    }
	Debug.Log("finish lerp 2");
yield return null;

}

}
