/*
 * Gives a TextMesh or UI Text one of several fixed colours at random when it starts, with iftext
 * choosing which. In TextMesh mode it also turns the object every frame to face the object named
 * "Look".
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerColor : Photon.MonoBehaviour
{
    private TextMesh mesh;
    GameObject look;
    public bool iftext;
    Text txt;
    // Use this for initialization
    void Start()
    {
        if (!iftext)
        {
            mesh = gameObject.GetComponent<TextMesh>();
            colorMesh();
            // Only mesh mode looks up the target, so Update never rotates a UI Text. If no object
            // has that name, look stays null and nothing turns.
            look = GameObject.Find("Look");
        }
        if (iftext)
        {
            txt = gameObject.GetComponent<Text>();
            colorText();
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
    void colorMesh()
    {
        // Integer Random.Range excludes its upper bound, so cri is 1 to 8 with equal chance. Cases
        // 4 and 7 give the same colour, making it twice as likely as each of the others.
        int cri = Random.Range(1, 9);
        if (cri == 1) { mesh.color = new Color(1f, 1f, 0.5f, 1); }
        if (cri == 2) { mesh.color = new Color(0.5f, 1f, 0.5f, 1); }
        if (cri == 3) { mesh.color = new Color(0.5f, 1f, 1f, 1); }
        if (cri == 4) { mesh.color = new Color(1f, 0.5f, 0.5f, 1); }
        if (cri == 5) { mesh.color = new Color(0.8f, 0.5f, 1f, 1); }
        if (cri == 6) { mesh.color = new Color(1f, 0.5f, 1f, 1); }
        if (cri == 7) { mesh.color = new Color(1f, 0.5f, 0.5f, 1); }
        if (cri == 8) { mesh.color = new Color(1f, 0.75f, 0.5f, 1); }
    }
    void colorText()
    {
        // Uses the same draw and colour table as colorMesh, applied to the Text.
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
