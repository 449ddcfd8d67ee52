/*
 * Spins the object each frame, about world Y or about local Z depending on islocal, and can bob it
 * up and down around its starting height. One second after start it activates any inactive
 * children.
 */
using UnityEngine;

public class SpinMe : MonoBehaviour {
	public float speed;
	public bool updown=false;
	public float upamount;
	public float  upspeed;
	public bool islocal = false;
	bool direction=false;
	Vector3 startpos;
	// Use this for initialization
	void Start () {
		startpos = transform.position;
		Invoke ("delay", 1f);
	}
	void delay(){
		Transform[] ss=transform.GetComponentsInChildren<Transform>(true);
		foreach (Transform s in ss) {
			if(!s.gameObject.activeSelf){
				s.gameObject.SetActive(true);
			}
		}
	}
	// Update is called once per frame
	void Update () {
		if (!islocal) {
			Vector3 spin= transform.eulerAngles;
			spin.y+=speed*Time.deltaTime;
			transform.eulerAngles=spin;
		} else {
			Quaternion qRot=transform.localRotation;
			Vector3 spin=qRot.eulerAngles;
			spin.z+=speed* Time.deltaTime;
			qRot.eulerAngles=spin;
			transform.localRotation=qRot;
		}
		if (updown) {
			if(direction){
				Vector3 pos=transform.position;
				pos.y += upspeed*Time.deltaTime;
				transform.position=pos;
				// Direction flips once the object passes startpos.y plus or minus upamount, so the
				// bob spans about twice upamount; e.g. upamount 1 from y 5 moves between roughly 4
				// and 6.
				if(pos.y> startpos.y+upamount){
					direction=false;
				}
			} else {
				Vector3 pos=transform.position;
				pos.y -= upspeed*Time.deltaTime;
				transform.position=pos;
				if(pos.y<startpos.y-upamount){
					direction=true;
				}
			}
		}

	}
}
