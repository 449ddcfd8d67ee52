/*
 * Saves the parent InputRoom's roomname under "namee", which NetScore sends with scores, and sets
 * the "insname" flag. It first calls click on the Audio component of AudioObj, and finally
 * destroys the parent.
 */
using UnityEngine;

public class SetName : MonoBehaviour
{
    InputRoom ir;
    // Use this for initialization
    void Start()
    {
        ir = gameObject.transform.parent.GetComponent<InputRoom>();

    }
    public void nameset()
    {
        GameObject audioObj = GameObject.Find("AudioObj");
        Audio audio = audioObj.GetComponent<Audio>();
        audio.click();

        PlayerPrefs.SetString("namee", ir.roomname);
        PlayerPrefs.SetInt("insname", 1);
        Destroy(transform.parent.gameObject);
    }
}
