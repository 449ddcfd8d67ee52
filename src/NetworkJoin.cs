/*
 * A menu button connects to Photon, puts the player in a random room and falls back to offline
 * mode when needed. A click connects, or disconnects when isOffline is set, then plays a sound,
 * shows the loading object and calls startGame after 3 seconds. If joining fails, a visible room
 * for up to 5 players is created. Joining a room loads the "Online" level, and a load of build
 * index 3 spawns the player fish. DontDestroyOnLoad keeps this object alive across those loads
 * until it destroys itself.
 */
using UnityEngine;

public class NetworkJoin : Photon.MonoBehaviour 
{
    private RoomInfo[] rooms;
    private float getroomstime;
    private bool canDestroy;
    private bool connected;
    public GameObject loading;
    private string playerFish = "smallfish";
    private Audio sounds;
    public bool isOffline;
    

	void Start()
	{
        PhotonNetwork.BackgroundTimeout = 5f;
        PhotonNetwork.offlineMode = false;
        GameObject audioObj = GameObject.Find("AudioObj");
        sounds = audioObj.GetComponent<Audio>();
        if (PhotonNetwork.connected == false && isOffline == false) 
            {
                // The argument is the game version given to Photon; clients with different
                // versions are not matched together.
                PhotonNetwork.ConnectUsingSettings("0.0.2");
            }
            else
            {
                // Reached when already connected or in offline mode, for example when coming back
                // to the menu from a match, so the old room is left first.
                PhotonNetwork.LeaveRoom();
            }
			DontDestroyOnLoad(gameObject);
            
	}
    void reconnect()
    {
        PhotonNetwork.ConnectUsingSettings("0.0.2");
    }
    void OnFailedToConnectToPhoton(){
        connected = false;
            // A failed attempt schedules another one 2 seconds later, so connecting repeats until
            // it succeeds.
            Invoke("reconnect", 2f);
    }
    void OnJoinedLobby()
    {
        PhotonNetwork.offlineMode = false;
        
        connected = true;
        Debug.LogError("joined lobby");
    }
    void startGame()
    {
        // Scheduled before the join so it runs whether or not the join works; bugfix only acts if
        // build index 1 is still loaded 5 seconds later.
        Invoke("bugfix", 5f);
        if (PhotonNetwork.connected == true)
        {
            joinRandom();
        }
        else
        {
            // Photon's offline mode lets the random join finish locally, so the same OnJoinedRoom
            // path still loads the level.
            PhotonNetwork.offlineMode = true;
            joinRandom();
        }
    }

    void bugfix()
    {
        Debug.Log("no level was loaded -- loading offline level now");
        if (Application.loadedLevel == 1)
        {
            PhotonNetwork.offlineMode = true;
            joinRandom();
        }
    }
	void OnMouseDown ()
	{
        if (isOffline == false)
        {
            if (PhotonNetwork.connected == false)
            {
                PhotonNetwork.ConnectUsingSettings("0.0.2");
            }
        }
        else
        {
            PhotonNetwork.Disconnect();
        }
        sounds.click();
        Instantiate(loading, loading.transform.position, loading.transform.rotation);
        Invoke("startGame", 3);

	}
	void Update () {
        if (Time.time - getroomstime > 2f)
        {
            getroomstime = Time.time;
        }

	}

 
  

  public void joinRandom()
  {
       PhotonNetwork.JoinRandomRoom();
  }

  void OnPhotonRandomJoinFailed()
  {
     // A null room name lets Photon assign a generated one.
     RoomOptions roomOptions = new RoomOptions() { isVisible = true, maxPlayers = 5 };
     PhotonNetwork.CreateRoom(null,roomOptions,TypedLobby.Default);
    
  }



  void OnJoinedRoom()
  {
      PhotonNetwork.LoadLevel("Online");
      Debug.LogError("joined room - connected = "+ PhotonNetwork.connected);
      
  }


  void OnLevelWasLoaded(int level)
  {
      // canDestroy is set on the load of index 3, so any later load of another scene removes this
      // object.
      if (level == 3)
      {

          createPlayer();
          canDestroy = true;
          

      }
      else
      {
        if (canDestroy == true)
            {
      
        Destroy(gameObject);
        }
      }
  }
	void createPlayer()
	{
        Debug.Log("creating player");
        // The integer Random.Range excludes its upper bound, so z falls in -4..10 and y in 16..22.
        int Rz = Random.Range(-4, 11);
        int Ry = Random.Range(16, 23);

        playerFish = "1Small";
        
        // The prefab is looked up by name, so "1Small" must be a prefab Photon can instantiate by
        // that name.
        PhotonNetwork.Instantiate(playerFish, new Vector3(2.6f, Ry, Rz), Quaternion.identity, 0);
        Destroy(gameObject);

	}




}
