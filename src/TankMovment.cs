/*
 * Steers one object around a tank in the y–z plane, either wandering or chasing prey. Start caches
 * the four edge markers and the two look targets and picks a starting side at random. While not
 * hungry, MoveRules alternates timed move and coast phases with random side flips and vertical
 * drift, and Edges clamps the position. CalledOnHungry sets Prey; the object then turns faster
 * toward it at hungerSpeed. When Prey becomes null, TankControl is asked to run FindPrey after 0.3
 * s and wandering resumes.
 */
using UnityEngine;
using System.Collections.Generic;



public class TankMovment : MonoBehaviour
{ 

    public List<GameObject> foodList = new List<GameObject>();
    /// <summary>
    /// This floor is applied every frame, even while chasing, whereas Edges only runs while
    /// wandering.
    /// </summary>
    private float minY = 16.7f;
	public float speed = 5f;
    public float hungerSpeed = 5f;
	public float minSpeed = 0.5f;
	public float slowSpeed = 0.9f;
	public float acceleration = 1.1f;
	public float rotSpeed = 1000f;
    /// <summary>
    /// Turn rates feed Quaternion.Lerp as Time.deltaTime * rate / 360. At 60 fps, rotSpeed 1000
    /// gives a factor of about 0.046 per frame and hungerRot 2000 about 0.093.
    /// </summary>
    private float hungerRot = 2000f;
	public bool move = true;
	public float startSpeed;
	public bool eat =false;
    public bool left = false;
    public bool up = false;
    public bool down = false;
    public float UpDownSpeed = 0f;
    private float movingTime;
    /// <summary>
    /// lastMove marks the latest phase switch. A move phase lasts lastMoveRandomDuration seconds,
    /// and a new one starts lastNextRandomMove seconds after the last switch.
    /// </summary>
    private float lastMove = 0f;
    private float lastMoveRandomDuration = 0f;
    private float lastNextRandomMove = 0f;
    public GameObject currentSideToLook;
    private GameObject leftLook;
    private GameObject rightLook;

    private Vector3 BottomEdge;
    private Vector3 TopEdge;
    private Vector3 RightEdge;
    private Vector3 LeftEdge;
   public bool hungryTime = false;
	public bool isDead = false;
	// Use this for initialization
    GameObject Prey;
    bool invokedFindPrey;
    TankControl tankControll;
	void Start () {
        tankControll = GetComponent<TankControl>();
        BottomEdge = GameObject.Find("BottomEdge").transform.position; 
        TopEdge = GameObject.Find("TopEdge").transform.position;
        RightEdge = GameObject.Find("RightEdge").transform.position;
        LeftEdge = GameObject.Find("LeftEdge").transform.position;
        leftLook = GameObject.FindGameObjectWithTag("left");
        rightLook = GameObject.FindGameObjectWithTag("right");
        startSpeed = speed;
        int ranLR = Random.Range(1, 3);
        if (ranLR == 2)
        {
            currentSideToLook = rightLook; 
        }
        else
        {
            currentSideToLook = leftLook; 	
	}

    }

	// Update is called once per frame
	void Update () {
		if(isDead== false) {
            if (hungryTime == false)
            {
                MoveRules();
                Edges();
            }
            else if(Prey!=null)
            {
                lerpRot(Prey.transform);
                transform.Translate(Vector3.forward * hungerSpeed * Time.deltaTime);
            }
            else
            {
                // Clearing hungryTime and restoring startSpeed lets wandering resume next frame
                // while TankControl searches again.
                tankControll.Invoke("FindPrey",0.3f);
                hungryTime = false;
                speed = startSpeed;
            }
        


			if (transform.position.x != 3) {
				transform.position = new Vector3 (3, transform.position.y, transform.position.z);
			}

            if (transform.position.y < minY)
            {
                transform.position = new Vector3(transform.position.x, minY, transform.position.z);

            }

			
		}
	}



    void MoveRules()
    {
        // lastMove is also reset when a move phase ends, so this 5.5–11.1 s wait normally runs
        // from that point. Each new phase has a one-in-three chance to flip sides.
        if ((Time.time - lastMove) > lastNextRandomMove)
        {
            int x = Random.Range(1, 4);
            if (x == 3)
            {
                if (left)
                {
                    setLookSide(false);
                }
                else
                {
                    setLookSide(true);
                }
            }
            move = true;
            lastMove = Time.time;
            RandomStop();
        }

        if (move)
		{
                // Example: accelerating from minSpeed 0.5 at 1.1 per second reaches startSpeed 5
                // after about 4.1 s; the else branch then snaps any overshoot back to startSpeed.
                if (speed < startSpeed)
                {
                    if (speed < 0.01f)
                    {
                        speed = 0.01f;
                    }
                    speed += acceleration * Time.deltaTime;
                }
                else
                {
                    if (speed != startSpeed)
                    {
                        speed = startSpeed;
                    }
                }
                // When the move phase runs out, a new vertical direction is rolled and the object
                // starts coasting.
                if ((Time.time - lastMove) > lastMoveRandomDuration)
                {
                    RandomUpDown();
                    move = false;
                    lastMove=Time.time;
                }

          }
        else
        {
            // Coasting sheds slowSpeed per second, so a speed of 5 falls to 0.5 in 5 s and stops
            // at or just below minSpeed.
            if (speed > minSpeed)
            {
                speed -= slowSpeed * Time.deltaTime;
            }
        }
        Vector3 tempPos = transform.position;
        // Vertical drift is added in world space, while forward motion goes through Translate in
        // local space along the current facing.
        tempPos.y += UpDownSpeed * Time.deltaTime;
        transform.position = tempPos;
        UpDown();
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        lerpRot(currentSideToLook.transform);
    }
    /// <summary>
    /// Keeps z between the left and right markers and y between the bottom and top markers, using
    /// only each marker's coordinate on that axis.
    /// </summary>
    void Edges()
    {
        Vector3 topPosition = transform.position;

        if (topPosition.z > RightEdge.z)
        {
            topPosition.z =RightEdge.z;
        }
        if (topPosition.z < LeftEdge.z)
        {
            topPosition.z = LeftEdge.z;
        }
        if (topPosition.y > TopEdge.y)
        {
            topPosition.y = TopEdge.y;
        }
        if (topPosition.y < BottomEdge.y)
        {
            topPosition.y = BottomEdge.y;
        }
        transform.position = topPosition;

    }


    void RandomStop()
    {
        lastMoveRandomDuration = Random.Range(2.1f, 7.5f);
        lastNextRandomMove = Random.Range(5.5f, 11.1f);
    }
    void OnTriggerEnter(Collider col)
    {
       
        // Touching a left-edge trigger turns the object to face right, and a right-edge trigger
        // turns it to face left.
        if (col.gameObject.tag == "leftedge")
        {
            setLookSide(false);
        }
        if (col.gameObject.tag == "rightedge")
        {
            setLookSide(true);
        }
    }


    void setLookSide(bool lookleft)
    {

        if (lookleft == false)
        {
            left = false;
            currentSideToLook = rightLook;
        }

        if (lookleft == true)
        {
            left = true;
            currentSideToLook = leftLook;
        }
    }




    void RandomUpDown()
    {
        int x = Random.Range(1, 4);
        if (x == 1)
        {
            up = true;
            down = false;
        }
        if (x == 2)
        {
            up = false;
            down = true;
        }


    }

    void UpDown()
    {
        // Vertical speed ramps by acceleration / 2 per second until it passes ±startSpeed. Once
        // neither flag is set, it decays toward zero by 1% per frame. With acceleration 1.1,
        // reaching 5 takes about 9.1 s.
        if (up)
        {
            UpDownSpeed += acceleration/2 * Time.deltaTime;
            if (UpDownSpeed > startSpeed)
            {
                up = false;
            }
        }
        if (down)
        {
            UpDownSpeed -= acceleration/2 * Time.deltaTime;
            if (UpDownSpeed < -startSpeed )
            {
                down = false;
            }
        }
        if (!up && !down)
        {
            UpDownSpeed *= .99f;

        }
    }

        void lerpRot(Transform target)
        {

            if (target != null)
            {
                Vector3 relativePos = target.position - transform.position;
                Quaternion targetRot = Quaternion.LookRotation(relativePos);


                if (!hungryTime)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, Time.deltaTime * (rotSpeed / 360f));
                }
                else
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, Time.deltaTime * (hungerRot / 360f));
                }
            }
    }


    public void CalledOnHungry(GameObject prey)
    {
        Prey = prey;
        // A null prey never enters hungry mode; TankControl is asked to search again after 0.3 s.
        if (prey != null)
        {
            hungryTime = true;

        }
        else
        {
            tankControll.Invoke("FindPrey", 0.3f);
        }
    }
}
