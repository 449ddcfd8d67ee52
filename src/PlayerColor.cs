using UnityEngine;
using UnityEngine.UI;

public class PlayerColor : Photon.MonoBehaviour
{
    private TextMesh spr;
    GameObject look;
    public bool iftext;
    Text txt;
    // Use this for initialization
    void Start()
    {
        if (!iftext)
        {
            spr = gameObject.GetComponent<TextMesh>();
            Colorr();
            look = GameObject.Find("Look");
        }
        if (iftext)
        {
            txt = gameObject.GetComponent<Text>();
            Colorr2();
        }
    }
    void Update()
    {
        if (look != null)
        {
            if (!iftext)
            {
                transform.LookAt(look.transform.position);
            }
        }
    }
    void Colorr()
    {
        int cri = Random.Range(1, 9);
        if (cri == 1) { spr.color = new Color(1f, 1f, 0.5f, 1); }
        if (cri == 2) { spr.color = new Color(0.5f, 1f, 0.5f, 1); }
        if (cri == 3) { spr.color = new Color(0.5f, 1f, 1f, 1); }
        if (cri == 4) { spr.color = new Color(1f, 0.5f, 0.5f, 1); }
        if (cri == 5) { spr.color = new Color(0.8f, 0.5f, 1f, 1); }
        if (cri == 6) { spr.color = new Color(1f, 0.5f, 1f, 1); }
        if (cri == 7) { spr.color = new Color(1f, 0.5f, 0.5f, 1); }
        if (cri == 8) { spr.color = new Color(1f, 0.75f, 0.5f, 1); }
    }
    void Colorr2()
    {
        int cri = Random.Range(1, 9);
        if (cri == 1) { txt.color = new Color(1f, 1f, 0.5f, 1); }
        if (cri == 2) { txt.color = new Color(0.5f, 1f, 0.5f, 1); }
        if (cri == 3) { txt.color = new Color(0.5f, 1f, 1f, 1); }
        if (cri == 4) { txt.color = new Color(1f, 0.5f, 0.5f, 1); }
        if (cri == 5) { txt.color = new Color(0.8f, 0.5f, 1f, 1); }
        if (cri == 6) { txt.color = new Color(1f, 0.5f, 1f, 1); }
        if (cri == 7) { txt.color = new Color(1f, 0.5f, 0.5f, 1); }
        if (cri == 8) { txt.color = new Color(1f, 0.75f, 0.5f, 1); }
    }
}
