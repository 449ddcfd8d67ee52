/*
 * Manages Facebook login and post buttons and pays a reward for posting at most once per calendar
 * day. Start looks up both buttons, calls myFBint and compares today's UTC day of month with the
 * one saved under "dayfb"; a mismatch arms givefbreward. While that flag is set, Update keeps the
 * post button interactable and watches the interactive console's CheckResault, paying once when it
 * equals d or o. Paying updates the saved score, records today's day and refreshes every text
 * tagged "candyt".
 */
using UnityEngine;
using System;
using Facebook;
using Soomla.Profile;
using UnityEngine.UI;

public class FacebookHandler : ConsoleBase {
    public int Reward =300;
    public GameObject console;
    private InteractiveConsole inter;
    private float ratetime;
    private string d = "d";
    private string o = "o";
    private int time;
    private int dayI;

    /// <summary>
    /// Day of month of the last paid reward, or 0 when the key was never written, because GetInt
    /// defaults to 0.
    /// </summary>
    private int saveddayfb;

    private int onlyoncefb;
    private bool givefbreward;

    public GameObject PBobj;
    public GameObject LBobj;
    private Button PostButton; 
    private Button LoginButton;
    private Transform LBtrans;
    void Awake()
    {
        console = GameObject.Find("Interactive Console");
        inter = console.GetComponent<InteractiveConsole>();
    

    }
	void Start () {
        // Seeding ratetime with the load time makes rateapp ignore presses during the first two
        // seconds.
        ratetime = Time.time;
        PBobj = GameObject.Find("FBPost");
        LBobj = GameObject.Find("FBLogin");
        PostButton = PBobj.GetComponent<Button>();
        LoginButton = LBobj.GetComponent<Button>();
        LBtrans  = LBobj.GetComponent<Transform>();
        myFBint();
        gettime(); 
	
	}
	
	// Update is called once per frame
    void Update()
    {
        handlebuttons();
        if (givefbreward)
        {
            PostButton.interactable=true;
        }
        else
        {
            PostButton.interactable = false;
        }

        // Clearing givefbreward right after paying means that a CheckResault which keeps the same
        // value does not pay again.
        if (givefbreward && inter.CheckResault == o)
        {
            Debug.Log("give reward o ");
            givereward();
            givefbreward = false;
            PostButton.interactable = false;
        }
        if (givefbreward && inter.CheckResault == d)
        {
            givereward();
            givefbreward = false;
            PostButton.interactable = false;
        }
            
    }

    public void login()
    {
        
        if (FB.IsInitialized)
        {
            
            myFbLogIn();
        }
    }

    public void post()
    {
      
        if (FB.IsLoggedIn)
        {
            inter.myFeed();
           
        }
    }

    void givereward()
    {
        int a = PlayerPrefs.GetInt("score");
        a += Reward;
        PlayerPrefs.SetInt("score", a);
        settimead();
        
        // With the default Reward of 300 and a saved score of 500, every candyt text now shows
        // 800.
        GameObject[] scores = GameObject.FindGameObjectsWithTag("candyt");
        foreach (GameObject score in scores)
        {
            UnityEngine.UI.Text sscore = score.GetComponent<UnityEngine.UI.Text>();
            sscore.text = "" + a;
        }
    }


    void handlebuttons()
    {
        if (FB.IsLoggedIn)
        {
           
            // Runs every frame while logged in, keeping the login button at y = 1000.
            Vector3 pos = LBtrans.position;
           pos.y = 1000;
            LBtrans.position = pos;
        }
            if (FB.IsInitialized)
            {
                
                LoginButton.interactable = true;
            }
            else
            {
                
                LoginButton.interactable = false;
            }
        
    }

    void gettime()
    {
        string timeString = DateTime.UtcNow.ToString("yyyyMMddHHmmss");
       
        // The timestamp has the form yyyyMMddHHmmss. Dropping six leading characters leaves
        // ddHHmmss, and dropping the six after the second character leaves dd, a value from 1 to
        // 31.
        string day = timeString.Remove(0, 6);
        day = day.Remove(2, 6);
        dayI = Convert.ToInt32(day);
        
        saveddayfb = PlayerPrefs.GetInt("dayfb");

    


        Debug.LogError(" day " + dayI);
        Debug.LogError("prefs  day " + saveddayfb);
        checkttimead();

    }
    void checkttimead()
    {

        
        if (dayI != saveddayfb && onlyoncefb == 0)
        {
            onlyoncefb = 1;
            givefbreward = true;
        }
    }
    void settimead()
    {

        
        PlayerPrefs.SetInt("dayfb", dayI);
      

    }

 

public void rateapp()
    {
        if ((Time.time - ratetime) > 2)
        {
            ratetime = Time.time;
            Debug.Log("clicked appstore");
            SoomlaProfile.OpenAppRatingPage();
        }
    }
    public void facebookPage()
    {
        Application.OpenURL("https://m.facebook.com/welreza");
    }
}
