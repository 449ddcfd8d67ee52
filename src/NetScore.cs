/*
 * Exchanges scores with a web service over HTTP and shows the results in UI text. A submission
 * goes from sendscore through sendDelayed to sendScore. The pending score kept under the "tops"
 * preference is cleared only after a request succeeds, so Start resubmits it on a later run.
 * GetScores downloads the list, splits it into parallel name and score lists, and writes them into
 * tagged Text objects by the rank in each object's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class NetScore : MonoBehaviour
{
    public Text text;
    string secretKey = "mySecretKey";
    //create a reference variable from your webhosting add score page. Use the one ending on php not html
    public string addScoreURL = "http://localhost/unity_test/addscore.php?";

    //create a reference variable for you highscore display page. Use the one ending on php not html
    public string highscoreURL = "http://localhost/unity_test/display.php";

    public string removeScore = "http://scores.example/game/removerow.php?index=";



    /// <summary>
    /// Filled in step with scoresstring, so equal indices belong to the same entry.
    /// </summary>
    public List<string> scoresint = new List<string>();
    public List<string> scoresstring = new List<string>();

    void Awake()
    {
        // Keeping this object across scene loads stops a scene change from cutting off a running
        // request, and Start runs only once.
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        int tops = PlayerPrefs.GetInt("tops");
        // Resubmits a score left pending by a failed or interrupted send, but only when the scene
        // at build index 1 is loaded.
        if (tops > 0 && Application.loadedLevel == 1)
        {
            string name = PlayerPrefs.GetString("namee");
            sendscore(0, name, tops);
        }
    }
    public void gettop(int i)
    {
        // The argument is ignored; passing false for con means a single fetch with no repeat.
        StartCoroutine(GetScores(1, false));
    }
    public void sendscore(int index,string name, int score)
    {
        // A null name is sent as an empty value; other names are URL-escaped so spaces or
        // ampersands cannot break the query string.
        string post_url = addScoreURL + "index=" + index +"&name="+ (name == null ? "" : WWW.EscapeURL(name)) + "&score="+ score;

        StartCoroutine(sendDelayed(post_url, index));
    }
    IEnumerator sendDelayed(string send, int index)
    {
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(sendScore(send));
    }
    IEnumerator sendScore(string send)
    {
        // this is the function taking care of the transfer of variables to the php script. Its using the WWW class that lets us transfer data 
        WWW www = new WWW(send);
        yield return www;
        if (www.error == null)
        {
            PlayerPrefs.SetInt("tops", 0);
        }
    }
    public void testtt(bool i)
    {
        // Both branches start debug requests that only log the response text.
        if (i)
        {
            StartCoroutine(testt());
        }
        else
        {
            StartCoroutine(testt2());
        }
    }
    IEnumerator testt()
    {
        WWW www = new WWW("http://scores.example/jj/test");
        
        yield return www;
        Debug.Log(www.text);
        
    }
    IEnumerator testt2()
    {
        
        WWW www = new WWW("http://scores.example/jj/addscore.php?level=2&json=sdfg");
        yield return www;
        Debug.Log(www.text);
        
    }
    IEnumerator Getlist(int a)
    {
        string link = highscoreURL;
        WWW hs_get = new WWW(link);
        yield return hs_get;

        if (hs_get.error != null)
        {
            print("There was an error getting the high score: " + hs_get.error);
        }
        else
        {
            Debug.Log(hs_get.text);
            text.text = "" + hs_get.text;
        }
    }
    IEnumerator GetScores(int a,bool con)
    {
        // this connects to the php script displaying the high scores. Its using the WWW class that lets us transfer data 
        string link = highscoreURL;
        WWW hs_get = new WWW(link);
        yield return hs_get;
        if (hs_get.error != null)
        {
            print("There was an error getting the high score: " + hs_get.error);
        }
        else
        {
            scoresstring.Clear();
            scoresint.Clear();
            // The response is read as alternating name and score fields separated by '-'. Without
            // any '-', both lists stay empty and only the display step runs.
            if (hs_get.text.Contains("-"))
            {
                int stringlength = hs_get.text.Length;
                int count = 0;
                int found = 0;
                int firstfound = 0;
                int secondfound = 0;
                int endfound = 0;
                bool nam = false;

                for (int i = 0; i <= stringlength - 1; i++)
                {
                    // firstfound points one past a dash in this prefixed string, so firstfound - 2
                    // is the response index two characters after that dash. The loop visits only
                    // text.Length indices of this longer string, so the response's last three
                    // characters are never scanned.
                    string added = " - " + hs_get.text;
                    string currentletter = added.Substring(count, 1);
                    if (currentletter == "-" && found < 2)
                    {
                        found++;
                        if (found == 1)
                        {
                            firstfound = count + 1;
                        }
                        // Example: for a response "ann - 12 - ..." the first two dashes yield the
                        // name "ann ". found then drops back to 1, so the next dash closes the
                        // score "12 ". Length is the gap between dashes minus two, so each piece
                        // keeps the space before its closing dash.
                        if (found == 2)
                        {
                            secondfound = count - 1;
                            Debug.Log("" + secondfound + " " + firstfound);
                            int length = secondfound - firstfound;
                            if (!nam)
                            {
                                
                                string entryName = hs_get.text.Substring((firstfound - 2), length);
                                
                                nam = true;
                                found = 1;
                                scoresstring.Add(entryName);

                            }
                            else
                            {
                                string entryScore = hs_get.text.Substring((firstfound - 2), length);
                                
                                nam = false;
                                found = 1;
                                scoresint.Add(entryScore);

                            }
                            // The next field starts one past the dash just found, matching
                            // firstfound = count + 1.
                            firstfound = secondfound + 2;
                        }
                    }
                    // A '<' ends parsing, so markup after the list is skipped.
                    if (currentletter == "<")
                    {
                        break;
                    }
                    count++;
                }
            }
            GameObject[] topname = GameObject.FindGameObjectsWithTag("topname");
            GameObject[] topscore = GameObject.FindGameObjectsWithTag("topscore");
            foreach (GameObject txtobj in topname)
            {
                Text txt = txtobj.GetComponent<Text>();
                string nameid = string.Empty;
                // Name objects carry a 1-based rank after four leading characters: one digit when
                // the name is five long, two digits otherwise. Rank 3 maps to index 2 and rank 10
                // to index 9. Non-digits there make Convert.ToInt32 throw, and ranks beyond the
                // parsed count keep their old text.
                if (txtobj.name.Length == 5)
                {
                    nameid = txtobj.name.Substring(4, 1);
                }
                else
                {
                    nameid = txtobj.name.Substring(4, 2);
                }
                int nameint = System.Convert.ToInt32(nameid);
                nameint--;
                if (nameint < scoresstring.Count)
                    txt.text = "" + scoresstring[nameint];

            }
            foreach (GameObject txtobj in topscore)
            {
                Text txt = txtobj.GetComponent<Text>();
                string nameid = string.Empty;
                // Uses the same scheme with five leading characters, so a six-character name holds
                // a one-digit rank.
                if (txtobj.name.Length == 6)
                {
                    nameid = txtobj.name.Substring(5, 1);
                }
                else
                {
                    nameid = txtobj.name.Substring(5, 2);
                }
                int nameint = System.Convert.ToInt32(nameid);
                nameint--;
                if (nameint < scoresint.Count)
                    txt.text = "" + scoresint[nameint];

            }
        }
        // With con true, the coroutine restarts itself with a raised counter, even after an error.
        // Starting at a = 1 it fetches ten times in all, one after another.
        if (a < 10)
        {
            a++;
            if (con)
            {
                StartCoroutine(GetScores(a,con));
            }
        }
    }

    public void TDGAME()
    {
        // Opens an external store page through the platform's URL handler.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.towerdefense");
    }
    
}
