using UnityEngine;
using System.Collections;

/*
 * A coin dropped by a tank fish (tag coins). It sinks to the tank floor and waits there. A tap, or
 * the crab walking into it, starts MoveMe: the coin rises out of the tank while it shrinks, then
 * adds its value to TankHandler's score and is destroyed. It pays only once.
 */
public class CurrencyClick : MonoBehaviour {

	public int value = 1;
	public float downSpeed = 2f;
	public float minY = 15.31f;
	public float moveTime = 0.5f;
	public float moveHeight = 8f;
	private bool moving;

	void Update () {
		if (!moving) {
			Vector3 pos = transform.position;
			if (pos.y > minY) {
				pos.y -= downSpeed * Time.deltaTime;
				if (pos.y < minY)
					pos.y = minY;
				transform.position = pos;
			}
		}
	}

	void OnMouseDown () {
		TankHandler.instance.clickedCoin = true;
		StartCoroutine (MoveMe ());
	}

	public IEnumerator MoveMe () {
		if (moving)
			yield break;
		moving = true;
		Vector3 startPos = transform.position;
		Vector3 endPos = startPos + new Vector3 (0, moveHeight, 0);
		Vector3 startScale = transform.localScale;
		float startTime = Time.time;
		float place = 0;
		while (place < 1) {
			place = (Time.time - startTime) / moveTime;
			transform.position = Vector3.Lerp (startPos, endPos, place);
			transform.localScale = Vector3.Lerp (startScale, Vector3.zero, place);
			yield return true;
		}
		TankHandler.instance.addScore (value);
		Destroy (gameObject);
	}
}
