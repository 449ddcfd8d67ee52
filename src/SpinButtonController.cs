/*
 * Spins the object two full turns about its local Y axis over one second when clicked, turning one
 * way or the other depending on which side of centre the click landed. It raises OnSpinFinish when
 * a spin completes.
 */
using UnityEngine;
using System.Collections;

public class SpinButtonController : MonoBehaviour {
	private const float SpinDuration = 1f;
	private const int SpinAmount = 2;
	
	public event System.Action OnSpinFinish;
	
	[SerializeField]
	bool SpinLeft;
	[SerializeField]
	bool TestSpin;
	int mSpinCount;
	float mYStartValue;
	
	void Update() {
		if (TestSpin) {
			TestSpin = false;
			SpinButton(SpinLeft);
		}
	}

	void Start() {
		mYStartValue = transform.localEulerAngles.y;
	}
	
	public void OnClickRecived(Vector3 localPosition) {
		SpinButton (localPosition.x < 0);
	}
	
	void SpinButton(bool left) {
		mSpinCount++;
		StartCoroutine(SpinObject(left, mSpinCount));
	}
	
	IEnumerator SpinObject(bool left, int spinCount) {
		float startTime = Time.time;
		float normalizeValue = 0f;
		float yAxisTargetValue = SpinAmount * 360;

		// Each new spin increments mSpinCount, so an older coroutine sees a mismatch and stops,
		// and only the latest spin raises OnSpinFinish; a full spin covers 2 * 360 = 720 degrees.
		while (normalizeValue < 1f && spinCount == mSpinCount) {
			normalizeValue = (Time.time - startTime) / SpinDuration;
			normalizeValue = normalizeValue > 1 ? 1: normalizeValue;
			float yAxis = left ? mYStartValue + yAxisTargetValue * normalizeValue : mYStartValue - yAxisTargetValue * normalizeValue;
			transform.localEulerAngles = new Vector3(0, yAxis, 0);
			yield return null; 
		}
		if (OnSpinFinish != null && spinCount == mSpinCount) {
			OnSpinFinish();
		}
	}
}
