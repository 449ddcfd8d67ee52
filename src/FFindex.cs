/*
 * Sends this object's index to every client over a Photon RPC, and asks only the master client to
 * network-destroy the object.
 */
using UnityEngine;
public class FFindex:Photon.MonoBehaviour {

	public int index;
	public void setIndex()
	{
		photonView.RPC("reciveIff",PhotonTargets.All,index);
	}
	public void destroyI()
	{
		photonView.RPC("destroyff",PhotonTargets.MasterClient);
	}
	[PunRPC]
	public void reciveIff(int i)
	{
		index=i;
		Debug.Log("recived i "+i);
	}

	[PunRPC]
	public void destroyff()
	{
		PhotonNetwork.Destroy(this.gameObject);
	}

}
