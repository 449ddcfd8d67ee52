/*
 * Handles clicks on a button under an Animator by setting its "enter" and "exit" integer
 * parameters. It passes the button's index to the OnlineMove component on the object tagged "Ome".
 */
using UnityEngine;

public class SmileControll : MonoBehaviour
{
    public int enter;
    public int exit;
    public int index;
    Animator anim;
    // Use this for initialization
    void Start()
    {
        anim = gameObject.transform.parent.GetComponent<Animator>();
    }

    void OnMouseDown()
    {
        // Index 1 toggles. The first click sets enter to 1 and exit to 0; the next calls
        // smilecall(1), raises exit and clears enter. Later clicks alternate the same way.
        if (index == 1)
        {
            if (enter == 0)
            {
                enter++;
                anim.SetInteger("enter", enter);
                exit = 0;
                anim.SetInteger("exit", exit);
            }
            else
            {
                GameObject omee = GameObject.FindGameObjectWithTag("Ome");
                OnlineMove ome = omee.GetComponent<OnlineMove>();
                ome.smilecall(index);
                exit++;
                anim.SetInteger("exit", exit);
                enter = 0;
                anim.SetInteger("enter", enter);
            }
        }
        if (index > 1)
        {
            // Clearing nonButton's enter count makes its next click take the opening branch again.
            GameObject no = GameObject.Find("nonButton");
            SmileControll ns = no.GetComponent<SmileControll>();
            ns.enter = 0;

            GameObject omee = GameObject.FindGameObjectWithTag("Ome");
            OnlineMove ome = omee.GetComponent<OnlineMove>();
            ome.smilecall(index);

            anim.SetInteger("exit", 1);
            anim.SetInteger("enter", 0);

        }
    }

}
