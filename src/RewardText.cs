/*
 * Shows the stored "recS" preference, 0 if unset, on this TextMesh at start.
 */
using UnityEngine;

public class RewardText : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        TextMesh text = gameObject.GetComponent<TextMesh>();
        text.text = "" + PlayerPrefs.GetInt("recS");
    }

}
