/*
 * Moves this object under "Canvas" while keeping its local layout, and copies the InputField text
 * into roomname every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputRoom:MonoBehaviour
{
	public string roomname;
	InputField inp;
	void Start()
	{
		var canvas= GameObject.Find("Canvas");
		this.gameObject.transform.SetParent(canvas.transform, false);
		inp=gameObject.GetComponent<InputField>();
	}
	void Update()
	{
		roomname=inp.text;

	}
}
