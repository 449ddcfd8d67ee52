/*
 * Refills two counters stored under "bh" and "bm", capped at 5, according to how much UTC time has
 * passed since the last stored check. Start splits the current UTC timestamp into hour, day, month
 * and year and compares these with the "hourad", "dayad", "monthad" and "yearad" prefs. A later
 * hour on the same day adds the elapsed hours; a later day, month or year fills both counters to
 * 5. The new time is saved at once, and the counters one second later through setHM.
 */
using UnityEngine;
using System;

public class TimerScript : MonoBehaviour {

    public int RewardSugar = 300;
    public bool AdReady = false;
    private bool rewardonce = false;
    public GameObject adbutton;
    private int time;
    private int hourI;
    private int monthI;
    private int dayI;
    private int yearI;
  
    private int savedhourad;
    private int savedmonthad;
    private int saveddayad;
    private int savedYearad;
    private int onlyoncead;
    private bool giveadreward;
    private int bm;
    private int bh;
	// Use this for initialization
	void Start () {
    gettime(); 
	
	}


    void gettime()
    {
         string timeString = DateTime.UtcNow.ToString("yyyyMMddHHmmss");
         // From the yyyyMMddHHmmss string: removing 8 leading characters and then 4 after the
         // second leaves HH, removing 6 and then 6 leaves dd, removing 4 and then 8 leaves MM, and
         // removing everything after the fourth character leaves yyyy.
         string hour = timeString.Remove(0, 8);
         hour = hour.Remove(2, 4);
         string day = timeString.Remove(0, 6);
         day = day.Remove(2, 6);

         string Month = timeString.Remove(0, 4);
         Month = Month.Remove(2, 8);

         string year = timeString.Remove(4, 10);

     
         hourI = Convert.ToInt32(hour);
         dayI =  Convert.ToInt32(day);
         monthI = Convert.ToInt32(Month);
         yearI = Convert.ToInt32(year);

         

         savedhourad = PlayerPrefs.GetInt("hourad");
         saveddayad = PlayerPrefs.GetInt("dayad");
         savedmonthad = PlayerPrefs.GetInt("monthad");
         savedYearad = PlayerPrefs.GetInt("yearad");
         Debug.LogError("hour " + hourI + " day " + dayI + " Month " + monthI + " year " + yearI);
         Debug.LogError("prefs hour " + savedhourad + " day " + saveddayad + " Month " + savedmonthad + " year " + savedYearad);
        checkttimead();
        
    }


    void checkttimead()
    {

        // Example: saved hour 9 and current hour 12 on the same date give n = 3. A bh of 3 becomes
        // 6 and is capped to 5, and a bm of 1 becomes 4. Counters already at 5 or more are left
        // unchanged.
        if (yearI == savedYearad && monthI == savedmonthad && dayI == saveddayad && hourI > savedhourad && onlyoncead==0)
        {
            settimead();
            // Setting onlyoncead stops every later branch from acting during the same check.
            onlyoncead = 1;
            int n =hourI - savedhourad;
            bm = PlayerPrefs.GetInt("bm");
            bh = PlayerPrefs.GetInt("bh");
            Debug.Log(" BH  and BM " + bh + "   " + bm);
            if (bh < 5)
            {
                bh+=n;
                if (bh > 5)
                {
                    bh = 5;
                }
            }
            if (bm < 5)
            {
                bm += n;
                if (bm > 5)
                {
                    bm = 5;
                }
            }
        
        }


        // On a first run, all four saved parts read 0, so this branch fires and both counters
        // start at 5.
        if (yearI > savedYearad && onlyoncead == 0)
        {
            settimead();
            onlyoncead = 1;
            bm = PlayerPrefs.GetInt("bm");
            bh = PlayerPrefs.GetInt("bh");
            if (bh < 5)
            {
              bh =5;
            }
            if (bm < 5)
            {
                bm=5;
            }

        }

        if (yearI == savedYearad && monthI > savedmonthad && onlyoncead == 0)
        {
            settimead();
            onlyoncead = 1;
           
           
                bm = PlayerPrefs.GetInt("bm");
                bh = PlayerPrefs.GetInt("bh");
                if (bh < 5)
                {
                    bh = 5;
                }
                if (bm < 5)
                {
                    bm = 5;
                }
            

        }

        if (yearI == savedYearad && monthI == savedmonthad && dayI > saveddayad && onlyoncead == 0)
        {
            settimead();
            onlyoncead = 1;

           
                bm = PlayerPrefs.GetInt("bm");
                bh = PlayerPrefs.GetInt("bh");
                if (bh < 5)
                {
                    bh = 5;
                }
                if (bm < 5)
                {
                    bm = 5;
                }
            

        }
      

    }
    void settimead()
    {

        PlayerPrefs.SetInt("hourad", hourI);
        PlayerPrefs.SetInt("dayad", dayI);
        PlayerPrefs.SetInt("monthad", monthI);
        PlayerPrefs.SetInt("yearad", yearI);
        // bh and bm are only computed after this method returns, so their write is invoked one
        // second later to store the final values.
        Invoke("setHM",1);

    }
    void setHM()
    {
        PlayerPrefs.SetInt("bm", bm);
        PlayerPrefs.SetInt("bh", bh);

    }

    /// <summary>
    /// Clearing the four time keys makes the next check treat the current year as later, which
    /// refills both counters.
    /// </summary>
    void zeroall()
    {
        PlayerPrefs.SetInt("hourad", 0);
        PlayerPrefs.SetInt("dayad", 0);
        PlayerPrefs.SetInt("monthad", 0);
        PlayerPrefs.SetInt("yearad", 0);
    }


}
