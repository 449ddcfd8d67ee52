/*
 * Holds a single integer index, zero unless set per instance.
 */
using UnityEngine;

public class audioIndex : MonoBehaviour {
	public int indexN=0;
}
