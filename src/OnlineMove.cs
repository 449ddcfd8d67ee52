/*
 * Drives one networked fish: the owning client steers it toward the held mouse point with a speed
 * that fades each frame, while every client shows the player name and emote popups received by
 * RPC. Start finds scene objects, schedules the timers and, on the owner, tags the fish "Ome",
 * hands it to the camera and broadcasts the name. Names always go through the owner: a client asks
 * the owner via setnamelocal, and the owner broadcasts setname, because playerName is only read
 * from PlayerPrefs on the owning client. The Invoke loops setvelo and delcheck reschedule
 * themselves, so they run for the object's lifetime.
 */
using UnityEngine;
using System.Collections;

public class OnlineMove : Photon.MonoBehaviour 
{

	public int type;

	public GameObject non;
	public GameObject smile;
	public GameObject wierd;
	public GameObject angry;
	public GameObject angel;
	public GameObject devil;

	/// <summary>
	/// Multiplied into currentSpeed every frame in Update, so after a click the fish coasts to a
	/// stop: speed 5 becomes 4.5, then 4.05, and is about halved after seven frames.
	/// </summary>
	private float smooth = 0.9f;
	private float leftEdge = -4.7f;
	private float rightEdge = 10.6f;
	private float leftSpawn = -4.6f;
	private float rightSpawn = 10.5f;


	private TextMesh txt;
	private Color color;
	private int txtsize;
	private GameObject spos;
	private Vector3 mousePosition;
	public float speed;
	private float currentSpeed;
	
	public bool Pmine;
	
	//fish type
	public bool smallfish;
	public bool medfish;
	public bool bigfish;
	public bool sharkfish;

	Vector3 smilepos1;
	private string playerName; 
	private int omeDestroy =0;

	/// <summary>
	/// Base speed captured in Start. speedback sets speed back to this value rather than dividing,
	/// so a second boost taken within seven seconds ends when the first boost's timer fires.
	/// </summary>
	private float Cspeed;
	private TrailRenderer trnd;

	private Quaternion quat;

	private GameObject MainCamera;
	private CameraScript cmscript;

	private GameObject Eat;

	/// <summary>
	/// Clears whatever velocity physics has given the rigidbody, once a second, because movement
	/// comes from Translate in Update.
	/// </summary>
	private void setvelo()
	{
		body.velocity=Vector3.zero;
		Invoke("setvelo",1f);
	}

	public bool stop=false;
	public int score = 0;

	private Rigidbody body;
	private Vector3 startpos;
	/// <summary>
	/// First runs 5 seconds after Start, then every 10. On a non-master client viewing a remote
	/// fish owned by the master client, if the fish's y and z both stayed within 0.1 of the
	/// previous check's position, it reports to OnlineHandler through calldelay and setdiss; x is
	/// not compared.
	/// </summary>
	private void delcheck()
	{
		Vector3 nowpos = transform.position;
		if (photonView.owner.ID == PhotonNetwork.masterClient.ID && !photonView.isMine && !PhotonNetwork.isMasterClient && startpos.z>nowpos.z-0.1f && startpos.z<nowpos.z+0.1f && startpos.y>nowpos.y-0.1f && startpos.y<nowpos.y+0.1f)
		{
			Debug.Log(gameObject.name+" didnt move now calling delay");
			OnlineHandler ha = GameObject.Find("OnlineHandler").GetComponent<OnlineHandler>();
			ha.calldelay();
			ha.setdiss(photonView);
		}

		// Recorded after the comparison so the next check measures movement over the following 10
		// seconds.
		startpos=transform.position;
		
		Invoke("delcheck",10f);
	}

	private GameObject right;
	private GameObject left;

	private void Start()
	{	
		right=GameObject.FindGameObjectWithTag ("right");
		left = GameObject.FindGameObjectWithTag ("left");

		startpos=transform.position;
		Invoke("setvelo",1f);
		Invoke("delcheck",5f);

		body=gameObject.GetComponent<Rigidbody>();

		Eat= gameObject.transform.Find("Spos").gameObject;

		StartCoroutine(destroydisconnect(1));

		Cspeed = speed;

		trnd = transform.Find("Trailpos").GetComponent<TrailRenderer>();


		txt = gameObject.GetComponentInChildren<TextMesh>();
		spos = gameObject;


		// In the first three seconds after the level loads, asks the owner of every "Oplayer" fish
		// to rebroadcast its name, so a client that just joined gets labels for fish that were
		// already there.
		if(Time.timeSinceLevelLoad<3)
		{
			GameObject[] obj = GameObject.FindGameObjectsWithTag("Oplayer");
			foreach(GameObject go in obj)
			{
				OnlineMove omv = go.GetComponent<OnlineMove>();
				
				if(omv!=null)
				{
					omv.namecalllocal();
				}
			}
		}
		if(photonView.isMine)
		{
			MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
			cmscript = MainCamera.GetComponent<CameraScript>();
			Invoke("camerain",0.5f);

			playerName = PlayerPrefs.GetString("namee");

			Pmine=true;
			// OnlinePG's collision handling and DestroyOme both key on this tag to find the local
			// player's fish.
			gameObject.tag="Ome";

			Invoke("DestroyOme",1f);
			photonView.RPC("setname",PhotonTargets.All,playerName);
		}
		
	}

	private void camerain()
	{
		cmscript.fishon(gameObject);
	}
	private void cameraout()
	{
		
	}

	/// <summary>
	/// The counter reaches 2 on the second match, so with two or more "Ome" objects present this
	/// fish destroys itself over the network; the counter is reset for the next call.
	/// </summary>
	private void DestroyOme()
	{
		GameObject[] obj = GameObject.FindGameObjectsWithTag("Ome");
		foreach(GameObject go in obj)
		     {	
			omeDestroy++;
			if(omeDestroy>=2)
			{
				PhotonNetwork.Destroy(gameObject);
			}
		}
		omeDestroy=0;
	}

	public void namecalllocal()
	{
		// Sent only to the owner, since only the owner's playerName holds the name.
		photonView.RPC("setnamelocal",photonView.owner);
	}

	[PunRPC]
	public void setnamelocal()
	{
		namecall();
	}
	public void namecall()
	{
		photonView.RPC("setname",PhotonTargets.All,playerName);
	}
	[PunRPC]
	public void setname(string nam)
	{
		// Looks the TextMesh up again instead of using the cached txt, so this does not depend on
		// Start having run.
		TextMesh txt = gameObject.GetComponentInChildren<TextMesh> ();
		
		if (txt != null) {
			txt.text = "" + nam;
		}
	}


	public void smilecall(int i)
	{
		photonView.RPC("smilee",PhotonTargets.All,i);
	}


	[PunRPC]
	public void smilee(int i)
	{
		// Saves the label colour only while it is visible, so an emote arriving during the
		// 3-second hide does not save the transparent colour that sizeBack would restore.
		if(txt.color.a>0f)
			color = txt.color;
		// Emote offset depends on fish size; if several flags are set the last one wins, and with
		// none set smilepos1 keeps its previous value.
		if(smallfish)
		{
			smilepos1 = new Vector3(0.5f,3f,0f);
		}
		if(medfish)
		{
			smilepos1 = new Vector3(0.07f,1.83f,0.78f);
		}
		if(bigfish)
		{
			smilepos1 = new Vector3(0.2f,1.31f,0.53f);
		}
		if(sharkfish)
		{
			smilepos1 = new Vector3(0.05f,2.95f,2.15f);
		}

		// Values 1 to 6 each spawn one emote prefab as a child of the fish at smilepos1, turned 90
		// degrees about local y; any other value spawns nothing but still hides the name.
		switch (i) {
		case 1:
			GameObject not = Instantiate (non, spos.transform.position,spos.transform.rotation);
			not.transform.parent = spos.transform;
			not.transform.localPosition = smilepos1;
			Quaternion r= not.transform.localRotation;
			r.eulerAngles = new Vector3(0,90,0);
			not.transform.localRotation = r;
			break;
		case 2:
			GameObject ss = Instantiate (smile, spos.transform.position, spos.transform.rotation);
			ss.transform.parent = spos.transform;
			ss.transform.localPosition = smilepos1;
			Quaternion r1= ss.transform.localRotation;
			r1.eulerAngles = new Vector3(0,90,0);
			ss.transform.localRotation = r1;
			break;
		case 3:
			GameObject wi = Instantiate (wierd, spos.transform.position, spos.transform.rotation);
			wi.transform.parent = spos.transform;
			wi.transform.localPosition = smilepos1;
			Quaternion r2= wi.transform.localRotation;
			r2.eulerAngles = new Vector3(0,90,0);
			wi.transform.localRotation = r2;
			break;
		case 4:
			GameObject an = Instantiate (angry, spos.transform.position, spos.transform.rotation);
			an.transform.parent = spos.transform;
			an.transform.localPosition = smilepos1;
			Quaternion r3= an.transform.localRotation;
			r3.eulerAngles = new Vector3(0,90,0);
			an.transform.localRotation = r3;
			break;
		case 5:
			GameObject ang = Instantiate (angel, spos.transform.position, spos.transform.rotation);
			ang.transform.parent = spos.transform;
			ang.transform.localPosition = smilepos1;
			Quaternion r4= ang.transform.localRotation;
			r4.eulerAngles = new Vector3(0,90,0);
			ang.transform.localRotation = r4;
			break;
		case 6:
			GameObject dev = Instantiate (devil, spos.transform.position, spos.transform.rotation);
			dev.transform.parent = spos.transform;
			dev.transform.localPosition = smilepos1;
			Quaternion r5= dev.transform.localRotation;
			r5.eulerAngles = new Vector3(0,90,0);
			dev.transform.localRotation = r5;
			break;
		}
		// The name is hidden by making the text fully transparent while the emote shows; sizeBack
		// restores it after 3 seconds.
		txt.color = new Color(0f,0f,0f,0f);
		Invoke ("sizeBack", 3f);



	}

	private void sizeBack()
	{
		txt.color = color;
	}

	/// <summary>
	/// Records the current rotation into quat, waits 15 seconds and starts a new copy of itself, so
	/// this repeats for the object's lifetime.
	/// </summary>
	private IEnumerator destroydisconnect(int a)
	{
		quat = transform.rotation;
		yield return new WaitForSeconds(15);
		StartCoroutine(destroydisconnect(1));
	}

	void Update () 
	{
		// Only the owner steers, and stop, set by OnlinePG while the fish is being eaten, freezes
		// it.
		if (Pmine && !stop) 
		{
			if(Input.GetMouseButton(0))
			{
				setSelfObj();

				mousePosition = Input.mousePosition;
				// The screen point is projected into the world at depth 10 from the camera.
				mousePosition.z = 10f;
				mousePosition = Camera.main.ScreenToWorldPoint (mousePosition);

				Vector3 rightPos = right.transform.position;
				
				Vector3 leftPos = left.transform.position;

				// && binds tighter than ||, so a point is accepted if it lies above right's y
				// minus 3.6, or if its z lies between left's z minus 5 and right's z plus 6. Only
				// an accepted point resets speed and turns the fish.
				if(mousePosition.y>rightPos.y-3.6 || mousePosition.z>leftPos.z-5 && mousePosition.z<rightPos.z+6)
				{	
					currentSpeed=speed;

					transform.LookAt(mousePosition);
				}

			}

			currentSpeed = currentSpeed * smooth;
			
			transform.Translate (Vector3.forward * currentSpeed * Time.deltaTime);
		}
	}


	/// <summary>
	/// A speed pickup turns on the trail and multiplies speed by 2, or by 1.5 for a small fish, for
	/// seven seconds.
	/// </summary>
	public void speedup()
	{
		trnd.enabled = true;

		if(!smallfish)
			speed = speed*2;
		else
			speed = speed*1.5f;

		Invoke ("speedback", 7f);
	}

	private void speedback()
	{
		trnd.enabled = false;
		speed = Cspeed;
	}
	

	/// <summary>
	/// Points the mine and hook buttons at this fish on every frame the mouse is held.
	/// </summary>
	private void setSelfObj()
	{
		GameObject mine = GameObject.Find("MineButton");
		OnlineUV oluv = mine.GetComponent<OnlineUV>();
		oluv.player = gameObject;

		mine = GameObject.Find("HookButton");
		oluv = mine.GetComponent<OnlineUV>();
		oluv.player = gameObject;
	}
}
