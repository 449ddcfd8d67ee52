/*
 * Handles a networked fish's growth, eating and death. The owner's fish collides with food, AI
 * fish and other players, and each win calls Growme or Growme2. Those raise size, send an
 * achievement count to the owner and broadcast growAll. A sizeCheck loop on the owner turns
 * pending growth into scale and, at size 9, replaces the fish with the next type. Losing goes
 * through sendKilled, which broadcasts destroyP: the owner respawns as a small fish and other
 * clients delete their copy, and for one second after Start, proof blocks this death handling.
 */
using UnityEngine;
using System.Collections;

public class OnlinePG : Photon.MonoBehaviour 
{

		public int score;

		public int type;

		public bool smallFish;
		public bool mediumFish;
		public bool bigFish;
		public bool shark;

		public int size;

		public int sharkHealth;

		private Vector3 smallGrow = new Vector3(0.0075f,0.0075f,0.0075f);
		private Vector3 BigGrow = new Vector3(0.01f,0.01f,0.01f);

		private Audio sounds;

		private bool canGrow = false;

		public bool proof;

		private bool sendKillOnce=false;

		public bool dead=false;

		public int playerid;

		private GameObject MainCamera;
		private CameraScript cmscript;

		public GameObject Eat;

		private Animator anim;
	public CapsuleCollider capsul;
	public OnlineMove mymove;

	/// <summary>
	/// Prefab names used when evolving: sizeCheck maps type n to field n+1 (type 1 to two, type 9
	/// to ten), and type 10 wraps round to one.
	/// </summary>
	private string one = "1Small";
	private string two = "9GreenYello";
	private string three = "2Purple";
	private string four = "8Bubble";
	private string five = "10Red";
	private string six = "4Shok";
	private string seven= "3Green";
	private string eight = "7Hammer";
	private string nighn= "6Willy";
	private string ten = "5Blue";

	private int fix;

	private FishSpawner fishsp;

	private TopScore tops;

	public int gameScore;

	private void findObjects()
	{
		fishsp= GameObject.Find("OnlineHandler").GetComponent<FishSpawner>();
		tops= GameObject.Find("OnlineHandler").GetComponent<TopScore>();
		GameObject audioObj = GameObject.Find("AudioObj");
		sounds= audioObj.GetComponent<Audio>();
	}

	/// <summary>
	/// Owner-only check each second. Each check that finds the x scale below 0.1 adds one to fix,
	/// which is never reset, so the third such check, in a row or not, destroys the fish.
	/// </summary>
	private IEnumerator fixme(int a)
	{
		if(transform.localScale.x<0.1f)
		{
			fix++;
		}

		if(fix>2)
		{
			Destroyme();
		}

		yield return new WaitForSeconds(1f);
		StartCoroutine(fixme(1));
	}

	private void Start()
	{	
		if(photonView.isMine)
		{
			StartCoroutine(fixme(1));
		}
		mymove=gameObject.GetComponent<OnlineMove>();
		capsul = gameObject.GetComponent<CapsuleCollider>();
		anim = gameObject.GetComponent<Animator>();


		Eat= gameObject.transform.Find("Spos").gameObject;

		playerid = photonView.owner.ID;

		// Spawn protection: sendKilled and destroyP do nothing until setproof clears this one
		// second later.
		proof=true;
		Invoke("setproof",1f);

		findObjects ();
		if (photonView.isMine) 
		{		
			MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
			cmscript = MainCamera.GetComponent<CameraScript>();
			cmscript.active(type);

			// The owner counts each shark spawn in PlayerPrefs "sharkN" and then loads its running
			// score.
			if(shark)
			{
				int sharkN = PlayerPrefs.GetInt ("sharkN");
				sharkN++;
				PlayerPrefs.SetInt("sharkN",sharkN);
			}
			score = PlayerPrefs.GetInt("score");
		}



		if(photonView.isMine)
		{
			StartCoroutine(sizeCheck(0f));
		}
	}

	private void setproof()
	{
		proof=false;
	}

	/// <summary>
	/// cmscript is only set on the owner, so only the owner releases the camera before the
	/// networked destroy.
	/// </summary>
	public void Destroyme()
	{
		if(photonView.isMine)
			cmscript.fishout();
		PhotonNetwork.Destroy(gameObject);
	}

	/// <summary>
	/// Large reward: +3 size and +3 TopScore. Unless the type string is "non", it names a
	/// PlayerPrefs counter that the owner increments through addAch; growAll then syncs size to
	/// every client. The sound plays only for "fishN" and "playerN".
	/// </summary>
	public void Growme(string type)
	{

		if(type=="fishN" || type=="playerN" )
		{
			if(sounds!=null)
			{
			sounds.eaten();
			}
		}
		size=size+3;
		tops.score=tops.score+3;
		if(type != "non")
		{
			photonView.RPC("addAch",photonView.owner,type);
		}
		photonView.RPC("growAll",PhotonTargets.All,size);
	}



	/// <summary>
	/// Same flow as Growme, but each reward is +1.
	/// </summary>
	public void Growme2(string type)
	{
		
		if(type=="fishN" || type=="playerN" )
		{
			if(sounds!=null)
			{
				sounds.eaten();
			}
		}
		size=size+1;
		tops.score=tops.score+1;
		if(type != "non")
		{
			photonView.RPC("addAch",photonView.owner,type);
		}
		photonView.RPC("growAll",PhotonTargets.All,size);
	}

	[PunRPC]
	public void addAch(string type)
	{
		int a = PlayerPrefs.GetInt(type);
		a++;
		PlayerPrefs.SetInt(type,a);
	}

	[PunRPC]
	public void growAll(int s)
	{
		// The owner's stored score rises by 3 on every call, whether it came from Growme or
		// Growme2.
		if(photonView.isMine)
		{
			score = score+3;
			PlayerPrefs.SetInt("score",score);
		}
		size =s;
		// Flags one pending scale step for sizeCheck to apply.
		canGrow=true;
	}

	public void sendKilled()
	{
		// sendKillOnce makes any later call do nothing, so repeated collisions broadcast destroyP
		// only once for this fish.
		if(proof==false && sendKillOnce == false)
		{
			sendKillOnce=true;
			photonView.RPC("destroyP",PhotonTargets.All);
		}
	}


	[PunRPC]
	public void destroyP()
	{
		// Runs on every client through the RPC, or only locally when killed calls it directly; it
		// is ignored during spawn protection.
		if(!proof)
		{
		sounds.eaten();

			
		if(photonView.isMine)
			respawn ();
		else
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Eases the scale toward zero at a rate tied to frame time. Once x drops below 0.05, the owner
	/// destroys the networked object and releases the camera, while other clients move their copy
	/// to x = 1000.
	/// </summary>
	private void shrink()
	{
		transform.localScale = Vector3.Lerp (transform.localScale, Vector3.zero, Time.deltaTime * 4.1666665f);
		
		if(transform.localScale.x <0.05f)
		{
			if(photonView.isMine)
			{
			cmscript.fishout();
			PhotonNetwork.Destroy(gameObject);
			}
			else
			{
				Vector3 posy = transform.position;
				posy.x=1000;
				transform.position=posy;
			}

		}
	}

	private void respawn()
	{
		// Random.Range on ints excludes the upper bound, so the new small fish appears at z -4 to
		// 10 and y 16 to 22, with x fixed at 3.5.
		int x = Random.Range(-4,11);
		int y = Random.Range(16,23);
		PhotonNetwork.Instantiate("1Small",new Vector3(3.5f,y,x),Quaternion.identity , 0);
		if(photonView.isMine)
			cmscript.fishout();
		PhotonNetwork.Destroy(gameObject);
	}

	public void killed()
	{
		destroyP();
	}

	
	/// <summary>
	/// Owner-only, once a second. canGrow is a flag, so several growAll calls within one second add
	/// only one grow step: 0.01 per axis for medium, big and shark fish, 0.0075 otherwise. A
	/// sharkHealth above 10 kills the fish.
	/// </summary>
	private IEnumerator sizeCheck(float a)
	{
		if(sharkHealth>10)
		{
			killed();
		}
		
		if(canGrow)
		{
			canGrow=false;
			if(mediumFish==true || shark == true || bigFish == true)
				transform.localScale+=BigGrow;
			else
				transform.localScale+=smallGrow;
		}

		// At size 9 or more the fish evolves: for example, type 4 spawns prefab five at the same
		// pose and the current fish is destroyed.
		if (size >= 9) 
		{
			string fishup = string.Empty;
			switch (type) {
			case 1:
				fishup = two;
				break;
			case 2:
				fishup =three;
				break;
			case 3:
				fishup =four;
				break;
			case 4:
				fishup = five;
				break;
			case 5:
				fishup = six;
				break;
			case 6:
				fishup = seven;
				break;
			case 7:
				fishup =eight;
				break;
			case 8:
				fishup =nighn;
				break;
			case 9:
				fishup =ten;
				break;
			case 10:
				fishup =one;
				break;
			}


			PhotonNetwork.Instantiate(fishup,transform.position,transform.rotation,0);
			PhotonNetwork.Destroy(gameObject);
			Debug.Log("size 2 "+size);
			if(photonView.isMine)
			{
			cmscript.fishout();
			}
		}
		yield return new WaitForSeconds(1);
		StartCoroutine(sizeCheck(0f));
	}
	private void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag=="mineb")
		{
			BonusScript bs = collider.gameObject.GetComponent<BonusScript>();

			bs.callD();

			GameObject mine = GameObject.Find("MineButton");
			OnlineUV oluv = mine.GetComponent<OnlineUV>();
			oluv.mineN++;
		}

		if(collider.gameObject.tag=="speedb")
		{
			BonusScript bs = collider.gameObject.GetComponent<BonusScript>();
			
			bs.callD();

			OnlineMove omv = gameObject.GetComponent<OnlineMove>();
			omv.speedup();
		}

		if(collider.gameObject.tag=="hookb")
		{
			BonusScript bs = collider.gameObject.GetComponent<BonusScript>();
			bs.callD();
			GameObject mine = GameObject.Find("HookButton");
			
			OnlineUV oluv = mine.GetComponent<OnlineUV>();
			oluv.mineN++;
		}
	}

	private void OnCollisionEnter(Collision collider)
	{

		// All eating logic runs only on the local player's fish; remote copies ignore these
		// collisions.
		if(gameObject.tag=="Ome")
		{

			if(collider.gameObject.tag=="fishfood")
			{
				if(sounds!=null)
				{
					sounds.collect();
				}
				Growme2("foodN");

				// The food collider is disabled before setback so the same food cannot be eaten
				// twice.
				SphereCollider col = collider.gameObject.GetComponent<SphereCollider>();
				col.enabled=false;
				FoodScript fd = collider.gameObject.GetComponent<FoodScript>();
				fd.setback();
			}
			
			if(collider.gameObject.tag=="fish")
			{
				OnlineGrow og = collider.gameObject.GetComponent<OnlineGrow> ();
				FishLookAt fla = collider.gameObject.GetComponent<FishLookAt> ();
				CapsuleCollider col = collider.gameObject.GetComponent<CapsuleCollider>();
				if(og != null)
				{
					if(type > og.type)
					{

						// A fish exactly one type lower gives the +3 reward, except when this fish
						// is type 10; a lower fish gives +1. Type 5 eating type 4 gets +3, and
						// type 5 eating type 2 gets +1.
						if(type-1==og.type && type!=10)
						{
							Growme("fishN");
						}
						else
						{
							Growme2("fishN");
						}
						StartCoroutine(eatf(gameObject,Eat,collider.gameObject,col,og));
						fla.stop=true;
					}

					// A bigger fish eats this one: movement is frozen and eatp plays with the
					// roles swapped, using the AI fish's own mouth and animator.
					if(type< og.type)
					{	
						if(!mymove.stop)
						{
							mymove.stop=true;
							StartCoroutine(eatp(collider.gameObject,og.Eat,gameObject,capsul,this,og.anim));
						}
					}

					// Type 10 meeting type 0 takes both branches, Growme2 above (+1) and Growme
					// here (+3), four in all.
					if(type==10 && og.type ==0)
					{
						Growme("fishN");
					}
				}
			}
		}
		
		// Equal types do nothing here. Otherwise the higher type tells the lower one to die and
		// grows, and the lower type kills itself locally.
		if(collider.gameObject.tag=="Oplayer" && gameObject.tag=="Ome")
		{
			OnlinePG opg = collider.gameObject.GetComponent<OnlinePG>();
			if(type>opg.type)
			{
				opg.sendKilled();
				if(type-1==opg.type)
				{
					Growme("playerN");
				}
				else
				{
					Growme2("playerN");
				}
				if(sounds!=null)
				{
				sounds.eaten();
				}
			}
			
			if(type<opg.type)
			{
				killed();
				if(sounds!=null)
				{
				sounds.eaten();
				}
			}
		}
	}

	/// <summary>
	/// Two 0.2-second phases. First the prey is parented to the eater and pulled to the mouth while
	/// its scale halves. Then its collider is disabled, the eat animation is reset and it is pulled
	/// to the eater's centre while shrinking, snapping to zero once past halfway. Only after that
	/// is the AI fish destroyed through destroyI.
	/// </summary>
	private IEnumerator eatf(GameObject eater,GameObject mouth,GameObject fish,CapsuleCollider col,OnlineGrow og)
	{
		fish.transform.parent = eater.transform;
		
		Vector3 fishpos = fish.transform.position;
		Vector3 stscale = fish.transform.localScale;
		Vector3 endscale = new Vector3(stscale.x/2,stscale.y/2,stscale.z/2);
		
		float starttime = Time.time;
		float place = 0.0f;
		
		anim.SetInteger("eat",1);
		
		while(place<1.0f)
		{
			place=(Time.time-starttime)/0.2f;
			fish.transform.position=Vector3.Lerp(fishpos,mouth.transform.position,place);
			fish.transform.localScale=Vector3.Lerp(stscale,endscale,place);
			yield return null;
		}
		
		
		col.enabled=false;
		anim.SetInteger("eat",-1);
		
		starttime = Time.time;
		fishpos = fish.transform.position;
		stscale = fish.transform.localScale;
		endscale = new Vector3(stscale.x/2,stscale.y/2,stscale.z/2);
		
		place = 0.0f;
		
		while(place<1.0f)
		{
			place=(Time.time-starttime)/0.2f;
			fish.transform.position=Vector3.Lerp(fishpos,eater.transform.position,place);
			fish.transform.localScale=Vector3.Lerp(stscale,Vector3.zero,place);
			if(place>0.5f)
			{
				fish.transform.localScale=Vector3.zero;
				place=1.0f;
			}
			yield return null;
		}
		
		og.destroyI();
		
		yield return new WaitForSeconds(1.0f);
	}
	

	
	
	
	/// <summary>
	/// Same animation with this fish as the prey. The animator may be null, and the coroutine ends
	/// with sendKilled so the death is broadcast.
	/// </summary>
	private IEnumerator eatp(GameObject eater,GameObject mouth,GameObject fish,CapsuleCollider col,OnlinePG og,Animator ani)
	{
		fish.transform.parent = eater.transform;
		
		Vector3 fishpos = fish.transform.position;
		Vector3 stscale = fish.transform.localScale;
		Vector3 endscale = new Vector3(stscale.x/2,stscale.y/2,stscale.z/2);
		
		float starttime = Time.time;
		float place = 0.0f;
		
		if(ani != null)
			ani.SetInteger("eat",1);
		
		while(place<1.0f)
		{
			place=(Time.time-starttime)/0.2f;
			fish.transform.position=Vector3.Lerp(fishpos,mouth.transform.position,place);
			fish.transform.localScale=Vector3.Lerp(stscale,endscale,place);
			yield return null;
		}
		
		
		col.enabled=false;
		if(ani != null)
			ani.SetInteger("eat",-1);
		
		starttime = Time.time;
		fishpos = fish.transform.position;
		stscale = fish.transform.localScale;
		endscale = new Vector3(stscale.x/2,stscale.y/2,stscale.z/2);
		
		place = 0.0f;
		
		while(place<1.0f)
		{
			place=(Time.time-starttime)/0.2f;
			fish.transform.position=Vector3.Lerp(fishpos,eater.transform.position,place);
			fish.transform.localScale=Vector3.Lerp(stscale,Vector3.zero,place);
			if(place>0.5f)
			{
				fish.transform.localScale=Vector3.zero;
				place=1.0f;
			}
			yield return null;
		}
		
		og.sendKilled();
		
		yield return new WaitForSeconds(1.0f);
	}

}
