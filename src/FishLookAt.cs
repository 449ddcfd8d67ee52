/*
 * Moves a networked fish. On the master client, Update swims it forward and steers it toward a
 * side marker or a locked-on smaller player, redirects it at the side walls, and pins x at 2.6.
 * Triggers on the master set and clear the lock, and a coroutine drops it once the target object
 * is gone. Other clients ask the master for the fish's position five seconds after start when the
 * fish sits above y 30. FishSpawner resets can and cantime on respawn to delay new locks.
 */
using UnityEngine;
using System.Collections;

public class FishLookAt:Photon.MonoBehaviour
{
	public Vector3 StartScale;
	public bool stop;
	//fish type for collision
	public int type;
	//left and right wall position
	public float leftside;
	public float rightside;
	//online settings
	//is the game online
	public bool online;
	public bool lookleft;
	public Vector3 left;
	public Vector3 right;

	//every fish speed
	public Vector3 start;
	public float speed;
	public float lerpSpeed;
	public bool haveTarget;
	private GameObject tempFish;

	//right and left target to end
	public GameObject rightT;
	public GameObject leftT;
	private Transform targetFish;

	private Transform end;
	public bool smallFish;
	public bool medFish;
	public bool bigFish;
	public bool shark;
	public bool master;
	bool destroyleft;
	public bool can;
	public float cantime;
	Rigidbody body;
	/// <summary>
	/// Re-invokes itself, so velocity is zeroed every second for as long as the object lives.
	/// </summary>
	void setvelo()
	{
		body.velocity=Vector3.zero;
		Invoke("setvelo",1);
	}
	void movmentStart()
	{
		body=gameObject.GetComponent<Rigidbody>();
		Invoke("setvelo",1);
		GameObject Ohandl=GameObject.Find("OnlineHandler");
		if(Ohandl!=null){
			OnlineHandler ohv= Ohandl.GetComponent<OnlineHandler>();
			master=ohv.master;
		}
		// On the master, a fish starting on the positive z side is turned to face y 180.
		if(master){
			if(transform.position.z>0)
			{
				destroyleft=true;
				Vector3 P=gameObject.transform.eulerAngles;
				P.x=0;
				P.z=0;
				P.y=180;
				gameObject.transform.eulerAngles=P;
			}
		}

	}
	void callonstart()
	{
		// The client sends its own player ID, and the master answers only that player with seeme
		// carrying the current position.
		if(transform.position.y>30)
		{
			photonView.RPC("callme",PhotonNetwork.masterClient,PhotonNetwork.player.ID);
		}
	}

	[PunRPC]
	public void callme(int id)
	{
		// Finds the PhotonPlayer whose ID matches the requester, so that the reply goes to that
		// player alone.
		foreach(PhotonPlayer player in PhotonNetwork.playerList)
		{
			if(player.ID==id)
			{
				photonView.RPC("seeme",player,transform.position);
			}
		}
	}

	[PunRPC]
	public void seeme(Vector3 pos)
	{
		transform.position=pos;
	}
	// Use this for initialization
	void Start () {
		// Only non-master clients schedule the position request.
		if(!PhotonNetwork.isMasterClient)
		{
			Invoke("callonstart",5);
		}
		cantime=Time.time;
		StartScale=transform.localScale;
		OnlineGrow ogrow=gameObject.GetComponent<OnlineGrow>();
		// This type is compared with OnlinePG.type to decide which players this fish may chase.
		type=ogrow.type;
		movmentStart();
		rightT=GameObject.Find("right");
		right=rightT.transform.position;
		leftT=GameObject.Find("left");
		left=leftT.transform.position;
		// The spawn side picks the destination: positive z heads to the "left" marker, and
		// otherwise the fish heads to "right".
		if(transform.position.z>0)
		{
			lookleft=true;
			transform.LookAt(leftT.transform.position);	
			end=leftT.transform;
		}else
		{
			transform.LookAt(rightT.transform.position);
			end=rightT.transform;
		}
	}
	void Update()
	{
		if(PhotonNetwork.isMasterClient)
		{
			// can turns true two seconds after cantime, and target locks need it.
			if(Time.time-cantime>2 && !can){
				
				can=true;
			}
			// Physics velocity is cleared every frame so that only Translate moves the fish.
			if(body.velocity.z!=Vector3.zero.z)
			{
				body.velocity=Vector3.zero;
			}
			//muv around 
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
			//look and move to target(bigger fish or player)
			if(haveTarget )
			{
				lerpRot(targetFish);
			}else
			{
				lerpRot(end);
			}
			//left side is wrong, must go to right side
			if(transform.position.z<leftside)
			{
				// Crossing a wall threshold replaces end, which holds until the opposite threshold
				// is crossed.
				end=rightT.transform;
				lerpRot(end);
			}

			//right side wrong, go to leftside
			if(transform.position.z>rightside)
			{
				end=leftT.transform;
				lerpRot(end);

			}
			if(PhotonNetwork.isMasterClient)
			{
				// Keeps the fish in the plane x = 2.6.
				if(transform.position.x!=2.6f)
				{
					Vector3 pos=transform.position;
					pos.x=2.6f;
					transform.position=pos;
				}
				
			}
		}


	}
	void lerpRot(Transform target)
	{
		if(target!=null)
		{
			Vector3 direction=target.position-this.transform.position;
			Quaternion rotation=Quaternion.LookRotation(direction);
			// The blend factor is deltaTime times lerpSpeed/360. For example, lerpSpeed 180 at 60
			// fps turns about 0.8% of the remaining angle per frame.
			transform.rotation=Quaternion.Lerp(transform.rotation,rotation,Time.deltaTime*(lerpSpeed/360));
		}
	}

	void OnTriggerEnter(Collider collider){
		if(online){
			if(PhotonNetwork.isMasterClient)
			{
				//if have no target and if it is bigger than your look at it a lock on
				if((collider.gameObject.tag=="Ome" || collider.gameObject.tag=="Oplayer") && tempFish==null)
				{
					OnlinePG OnlinePG=collider.gameObject.GetComponent<OnlinePG>();
					if(OnlinePG.proof==false)
					{
						// A lock needs no current target, an "Ome" or "Oplayer" tag, a target
						// whose proof is false, a strictly larger type than the target's, and can
						// set.
						if(type>OnlinePG.type && can==true){
							haveTarget=true;
							targetFish=collider.gameObject.transform;
							tempFish=collider.gameObject;
							// Starts polling for the target object being destroyed.
							StartCoroutine(checknull(0));
						}
					}

				}
			}

		}
	}
	void OnTriggerExit(Collider collider){
		if(online){
			if(PhotonNetwork.isMasterClient)
			{
				if(collider.gameObject.tag=="Ome" || collider.gameObject.tag=="Oplayer" )
				{
					// Leaving any such tagged object clears the lock, even if that object is not
					// the current target.
					haveTarget=false;
					tempFish=null;
				}
			}

		}
	}

	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag=="rock")
		{
			// Pushes the fish 0.1 vertically away from the rock's height and 0.1 horizontally away
			// from its x.
			if(col.transform.position.y>=transform.position.y)
			{
				Vector3 r=transform.position;
				r.y+=0.1f;
				if(col.transform.position.x>transform.position.x)
				{
					r.x-=0.1f;
				}else
				{
					r.x+=0.1f;
				}
				transform.position=r;
			}else
			{
				Vector3 r=transform.position;
				r.y-=0.1f;
				if(col.transform.position.x>transform.position.x)
				{
					r.x-=0.1f;
				}else
				{
					r.x+=0.1f;
				}
				transform.position=r;
			}
		}
	}

	/// <summary>
	/// Checks every half second and reschedules itself while tempFish exists. It clears haveTarget
	/// once Unity reports the object as destroyed.
	/// </summary>
	IEnumerator checknull(float f)
	{
		yield return new WaitForSeconds(0.5f);
		if(tempFish==null)
		{
			haveTarget=false;

		}else{
			StartCoroutine(checknull(0));
		}
	}
}
