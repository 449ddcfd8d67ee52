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
        GameObject audioo = GameObject.Find("AudioObj");
        Audio audio = audioo.GetComponent<Audio>();
        audio.click();

        PlayerPrefs.SetString("namee", ir.roomname);
        PlayerPrefs.SetInt("insname", 1);
        Destroy(transform.parent.gameObject);
    }
}
