/*
 * Steers the player's fish. While the left button is held, the fish faces the pointer's world
 * point and its speed resets; every frame the speed is multiplied by smooth. The first press
 * claims the fish for the handler and the two UI buttons. Crossing leftEdge or rightEdge wraps the
 * fish to the opposite spawn z.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour {

	public bool isStatic;
	Vector3 mousePosition;
	public float speed;
	public float smooth;
	public float leftEdge;
	public float rightEdge;
	public float leftSpawn;
	public float rightSpawn;
	float currentSpeed;
	bool destroyleft;

	public bool findme;
	public bool isMenuScene;
	public float offsetmenu;

	// Use this for initialization
	void Start ()
	{
		if (Time.timeSinceLevelLoad > 3) 
		{
			isStatic = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!isStatic) 
		{

//teleport handler
			if(transform.position.z < leftEdge)
			{
				Vector3 pos = transform.position;
				pos.z = rightSpawn;
				transform.position = pos;
			}
			if(transform.position.z > rightEdge)
			{
				Vector3 pos = transform.position;
				pos.z = leftSpawn;
				transform.position = pos;
			}
//speed and camera rotation handler
			if (Input.GetMouseButton(0)) 
			{
				if (!findme) 
				{
					findme = true;
					if (speed == 2.2f) {
						int sharkN = PlayerPrefs.GetInt ("sharkN");
						sharkN++;
						PlayerPrefs.SetInt ("sharkN", sharkN);
					}
					if (!isMenuScene) {
						GameObject hand = GameObject.Find ("Handler");
						if (hand != null) {
							HandlerScript HS = hand.GetComponent<HandlerScript> ();
							// Outside the menu, only the first fish clicked becomes the handler's
							// player fish; any later one destroys itself.
							if (HS.fish == null) {
								HS.fish = gameObject;
							} else {
								Destroy (gameObject);
								return;
							}
						}
					}
					setSelfObj ();
				}
				mousePosition = Input.mousePosition;
				if (!isMenuScene){
					mousePosition.z = 10;
				} else {
					mousePosition.z=offsetmenu;
				
				}
				mousePosition = Camera.main.ScreenToWorldPoint (mousePosition);

				// The fish turns and regains speed only when the pointer maps above y 14.7; below
				// that line it keeps drifting as before.
				if (mousePosition.y>14.7f)
				{
				currentSpeed = speed;
				transform.LookAt (mousePosition);
				}
			}
			// With smooth below 1 the speed decays geometrically; for example, a smooth of 0.9
			// turns 2.2 into about 1.98 after one frame.
			currentSpeed *= smooth;
			transform.Translate(Vector3.forward * (currentSpeed* Time.deltaTime));
		}
	}

	void setSelfObj()
	{
		GameObject obj1 = GameObject.Find ("MineButton");
		UIVoids uiv1 = obj1.GetComponent<UIVoids> ();
		uiv1.player = gameObject;
		obj1 = GameObject.Find ("HookButton");
		uiv1 = obj1.GetComponent<UIVoids> ();
		uiv1.player = gameObject;

	}

}
