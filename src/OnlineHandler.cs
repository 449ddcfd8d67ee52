/*
 * Coordinates an online match: spawning loops, detection of dropped players from heartbeats, and
 * choice of the master client. While connection runs, it broadcasts an id every second. recivecon
 * counts the heartbeats from each sender in Pingdic, and Pingdicold trails those counts by one
 * step per second. A sender whose count stops rising is treated as gone: its "Oplayer" objects are
 * destroyed here, and if it was master, the lowest-id remaining client may take over. Non-master
 * clients also run masterfind, which takes master when no visible player object belongs to the
 * current master and the local id is the lowest seen. When this client becomes master, the fish
 * loop starts and any fish outside the bounds is respawned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnlineHandler : Photon.MonoBehaviour {
    public string foodobj;
    public string smallobj;
    public string mediumboj;
    public string bigobj;
    public string sharkobj;
    string fishy;
    public GameObject fish;
    public bool master;
    public int foodN;
    public float PlayersN;
    public float fishTime;
    public List<GameObject> plList = new List<GameObject>();
    public Dictionary<string, int> Pingdic = new Dictionary<string, int>();
    public Dictionary<string, int> Pingdicold = new Dictionary<string, int>();
    public float waitTime = 9;
    private string SpeedBonus = "SpeedBonus";
    private string MineBonus = "MineBonus";
    private string HookBonus = "HookBonus";
    string bonusS;
    Vector3 pos;
    bool sonce;
    PhotonPlayer[] phplrs;
    int[] ids;
    int myid;
    bool foundmaster;
    int countM = 1;
    /// <summary>
    /// Worked example: a sender first heard has new 0 and old -3. While heartbeats keep arriving,
    /// both values rise by one per second and the gap stays. If the sender stops at new 5 with old
    /// 2, the next three passes raise old to 5, and the check then treats the sender as dropped.
    /// </summary>
    IEnumerator connection(int id)
    {
        sendcon(id);
        foreach (string key in Pingdic.Keys)
        {
            int ping = Pingdic[key];
            if (Pingdicold.ContainsKey(key))
            {
                ping = Pingdicold[key];
                ping++;
                Pingdicold[key] = ping;
            }
        }
        yield return new WaitForSeconds(1);
        // The keys are copied into a list because entries are removed inside the loop; removing
        // them while enumerating the dictionary's own Keys would throw.
        foreach (string key in new List<string>(Pingdic.Keys))
        {
            if (Pingdic[key] <= Pingdicold[key])
            {
                bool keymaster = false;
                int keyid = System.Convert.ToInt32(key);
                if (PhotonNetwork.masterClient.ID == keyid)
                {
                    keymaster = true;

                }
                List<PhotonPlayer> playersl = new List<PhotonPlayer>();
                
                foreach (PhotonPlayer plr in PhotonNetwork.playerList)
                {

                    // The list holds every other client except the dropped one; it is used for the
                    // lowest-id check below.
                    if (plr.isLocal != true && keyid != plr.ID )
                    {
                        playersl.Add(plr);
                    }
                }
                int listlength = playersl.Count;
                if (keymaster == true)
                {
                    if (listlength == 0)
                    {
                        // If no other client remains, this client takes master.
                        PhotonNetwork.SetMasterClient(PhotonNetwork.player);
                        Debug.Log("me master");
                    }
                    else
                    {
                        int myid = PhotonNetwork.player.ID;
                        // Each case checks that the local id is below every remaining id. For
                        // example, local id 2 with others 3 and 5 takes master. The cases cover 1
                        // to 4 other players; with more, nobody is chosen here.
                        switch (listlength)
                        {
                            case 1:
                                if (myid < playersl[0].ID)
                                {
                                    PhotonNetwork.SetMasterClient(PhotonNetwork.player);
                                    Debug.Log("smallest");
                                }

                                break;
                            case 2:
                                if (myid < playersl[0].ID && myid < playersl[1].ID)
                                {
                                    PhotonNetwork.SetMasterClient(PhotonNetwork.player);
                                    Debug.Log("smallest");
                                }
                                break;
                            case 3:
                                if (myid < playersl[0].ID && myid < playersl[1].ID && myid < playersl[2].ID)
                                {
                                    PhotonNetwork.SetMasterClient(PhotonNetwork.player);
                                    Debug.Log("smallest");
                                }
                                break;
                            case 4:
                                if (myid < playersl[0].ID && myid < playersl[1].ID && myid < playersl[2].ID && myid < playersl[3].ID)
                                {
                                    PhotonNetwork.SetMasterClient(PhotonNetwork.player);
                                    Debug.Log("smallest");
                                }
                                break;
                        }
                    }
                }


                GameObject[] players = GameObject.FindGameObjectsWithTag("Oplayer");
                foreach (GameObject ply in players)
                {
                    PhotonView pv = ply.GetComponent<PhotonView>();
                    int ide = System.Convert.ToInt32(key);
                    if (pv.ownerId == ide)
                    {
                        Debug.Log(" sucsses " + pv.name);
                        // This is a plain Destroy, so only this client's copies of the dropped
                        // player's objects are removed.
                        Destroy(pv.gameObject);
                    }
                }
                Pingdic.Remove(key);
                Pingdicold.Remove(key);
            }
        }
        StartCoroutine(connection(id));
    }
    void sendcon(int id)
    {
        photonView.RPC("recivecon", PhotonTargets.AllViaServer, id);
    }
    public void setdiss(PhotonView pv )
    {
        // The RPC goes only to the owner of pv, which then disconnects and returns to the main
        // menu.
        photonView.RPC("diss", pv.owner);
    }
    [PunRPC]
    public void diss()
    {
        PhotonNetwork.Disconnect();
        Application.LoadLevel("MainMenu");
    }
    [PunRPC]
    public void recivecon(int id)
    {
        // Ids are stored as strings; connection turns them back into integers with
        // Convert.ToInt32.
        string sid = string.Empty + id;
        if (Pingdic.ContainsKey(sid))
        {
            int ping = Pingdic[sid];
            ping++;
            Pingdic[sid] = ping;
        }
        else
        {
            Pingdic.Add(sid, 0);
            // Starting the trailing count at -3 gives a new sender about three seconds of missed
            // heartbeats before it is dropped.
            Pingdicold.Add(sid, -3);
        }
    }
    
    public void delayfind()
    {
        List<int> tempids = new List<int>();
        GameObject[] Oplayers = GameObject.FindGameObjectsWithTag("Oplayer");
        foreach (GameObject Oplayer in Oplayers)
        {
            if (Oplayer != gameObject)
            {
                PhotonView view = Oplayer.GetComponent<PhotonView>();
                tempids.Add(view.owner.ID);
                Debug.Log(view.owner.ID + " asf");
            }
        }
        // foundmaster becomes true when the current master has no entry in Pingdic, meaning no
        // heartbeat from it has been heard here. In that case this client takes master.
        bool foundmaster = false;
        List<PhotonPlayer> playersl = new List<PhotonPlayer>();
        foreach (PhotonPlayer plr in PhotonNetwork.playerList)
        {

            if (plr.isLocal != true)
            {
                playersl.Add(plr);
            }
            if (plr.isMasterClient)
            {
                string pid = string.Empty + plr.ID;
                if (!Pingdic.ContainsKey(pid))
               {
                foundmaster = true;
               }
            }
        }
        if (foundmaster)
        {
            PhotonNetwork.SetMasterClient(PhotonNetwork.player);
            Debug.Log("start master not found");
        }
    }
    public void calldelay()
    {
        // This delays the master check by one second.
        Invoke("delayfind", 1f);
    }
	void Start () {
        // Slots 1 to 5 hold player ids for masterfind; the 99999 fill makes empty slots lose every
        // lower-id comparison.
        ids = new int[10];
        ids[5] = 99999;
        ids[1] = 99999;
        ids[2] = 99999;
        ids[3] = 99999;
        ids[4] = 99999;
        // Only non-master clients need to watch for a missing master; startt then sets the master
        // flag if this client already is master.
        if (!PhotonNetwork.isMasterClient)
        {
            StartCoroutine(masterfind(0f));
        }
        startt();
	}
    void setmaster()
    {
        if (!PhotonNetwork.isMasterClient)
        {
            PhotonNetwork.SetMasterClient(PhotonNetwork.player);
            // startt runs again so the master flag and fishTime are set for the new role.
            startt();
        }
    }
    void OnMasterClientSwitched(PhotonPlayer newMaster)
    {
        if (PhotonNetwork.isMasterClient)
        {
            StartCoroutine(fishes(1));
            master = true;
            GameObject[] fishies = GameObject.FindGameObjectsWithTag("fish");
            foreach (GameObject t in fishies)
            {
                // Fish outside y 15..30 or z -23..23 are sent back through destroyI to a spawn
                // point.
                if (t.transform.position.y > 30 || t.transform.position.y < 15 || t.transform.position.z < -23 || t.transform.position.z > 23)
                {
                    OnlineGrow og = t.GetComponent<OnlineGrow>();
                    og.destroyI();
                }
            }
        }
        else
        {
            // On losing master, this client goes back to watching for a missing master.
            StartCoroutine(masterfind(0.5f));
            master = false;
        }
        Debug.Log("The old masterclient left, we have a new masterclient: " + newMaster);
    }

    IEnumerator masterfind(float a)
    {
        // The slots are refilled before each scan so ids from earlier passes do not remain.
        ids[1] = 9999;
        ids[2] = 9999;
        ids[3] = 9999;
        ids[4] = 9999;
        ids[5] = 9999;
        countM = 1;
        foundmaster = false;
        yield return new WaitForSeconds(2);
        GameObject[] Oplayers = GameObject.FindGameObjectsWithTag("Oplayer");
        foreach (GameObject Oplayer in Oplayers)
        {
            OnlinePG pg = Oplayer.GetComponent<OnlinePG>();
            PhotonView view = Oplayer.GetComponent<PhotonView>();
            if (pg == null)
            {
                Debug.Log("pg is null");

            }
            else
            {
                int ownerid = pg.playerid;
                Debug.Log("player id " + ownerid);
                // countM advances only for objects that have a PhotonView, so the next id takes
                // the following slot.
                ids[countM] = ownerid;
            }
            if (view == null)
            {
                Debug.Log("view is null");
            }
            else
            {
                // Any "Oplayer" object owned by the master client shows that the master is still
                // present.
                if (view.owner == PhotonNetwork.masterClient)
                {
                    foundmaster = true;
                    Debug.Log("found master");

                }
                countM++;
            }
        }
        yield return new WaitForSeconds(1);
        Debug.Log(foundmaster);
        if (foundmaster == false)
        {
            myid = PhotonNetwork.player.ID;
            // Worked example: if ids 4 and 7 were found and the other slots hold 9999, local id 3
            // takes master and local id 5 does not.
            if (myid < ids[5] && myid < ids[1] && myid < ids[2] && myid < ids[3] && myid < ids[4])
            {
                setmaster();
            }
        }
        // The scan repeats about every three seconds until this client becomes master.
        if (!PhotonNetwork.isMasterClient)
        {
            StartCoroutine(masterfind(0.5f));
        }
    }
    void startt()
    {
        if (PhotonNetwork.isMasterClient)
        {
            fishTime = waitTime;
            master = true;
        }
    }
    IEnumerator food(float a)
    {
        yield return new WaitForSeconds(10);
        int Rz = Random.Range(-4, 11);
        foodN++;
        if (PhotonNetwork.isMasterClient)
        {
            // Scene objects belong to the room rather than to one player, so the food outlives its
            // creator. The loop continues only while this client is master; it drops food every 10
            // seconds at y 24 with z in -4..10.
            PhotonNetwork.InstantiateSceneObject(foodobj, new Vector3(2.6f, 24, Rz), transform.rotation, 0, null);
            StartCoroutine(food(0.5f));
        }
    }
    IEnumerator bonus(float a)
    {
        yield return new WaitForSeconds(11);
        int Rz = Random.Range(-4, 11);
        int Ry = Random.Range(16, 23);

        // Values 1 to 3 pick each bonus type with equal chance.
        int rr = Random.Range(1, 4);
        switch (rr)
        {
            case 1:
                bonusS = SpeedBonus;
                break;
            case 2:
                bonusS = MineBonus;
                break;
            case 3:
                bonusS = HookBonus;
                break;
        }
        if (PhotonNetwork.isMasterClient)
        {
            PhotonNetwork.InstantiateSceneObject(bonusS, new Vector3(2.6f, Ry, Rz), Quaternion.identity, 0, null);
            StartCoroutine(bonus(0.5f));
        }
    }
    IEnumerator fishes(float a)
    {
        if (!PhotonNetwork.isMasterClient)
        {
            master = false;
        }
        // The wait is fishTime plus PlayersN. The master then resets fishTime to waitTime and
        // PlayersN to 1, so with the default waitTime later rounds wait 10 seconds.
        fishTime = fishTime + PlayersN;
        yield return new WaitForSeconds(fishTime);
        fishTime = waitTime;
        int R = UnityEngine.Random.Range(1, 5);
        int Ry = Random.Range(16, 23);
        int Rd = Random.Range(1, 3);
        
        // Across the branches, the choices come out as small 5/16, medium 7/16, big 1/8 and shark
        // 1/8.
        switch (R)
        {
            case 1:
                fishy = smallobj;
                break;
            case 2:
                fishy = mediumboj;
                break;
            case 3:
                R = Random.Range(1, 3);
                if (R == 2)
                {
                    fishy = bigobj;
                }
                else
                {
                    fishy = mediumboj;
                }
                break;
            case 4:
                R = Random.Range(1, 3);
                if (R == 2)
                {
                    fishy = sharkobj;
                }
                else
                {
                    R = Random.Range(1, 3);
                    if (R == 2)
                    {
                        fishy = mediumboj;
                    }
                    else
                    {
                        fishy = smallobj;
                    }
                }
                break;
        }

        float zz;
        if (Rd == 1)
        {
            zz = -11f;
        }
        else
        {
            zz = 18f;
        }
        if (PhotonNetwork.isMasterClient)
        {
            PlayersN = 1f;
            StartCoroutine(fishes(1));
        }
    }

    void OnApplicationFocus(bool pauseStatus)
    {
        // Unity passes false when the application loses focus; the client then leaves Photon and
        // loads MainMenu.
        if (pauseStatus == false)
        {
            PhotonNetwork.Disconnect();
            Application.LoadLevel("MainMenu");
        }
        
    }
}
