/*
 * Removes its object after `time` seconds: directly when offline, otherwise by an RPC to the
 * view's owner or the master client, which waits `time` and then removes it across the network.
 */
using UnityEngine;

public class DestroyScript : Photon.MonoBehaviour {


	public float time;
	public bool online;
	public bool master;

	void Start () 
	{
		if (!online) 
		{
			Destroy (gameObject, time);
		} 
		else 
		{
			if(!master)
			{
				photonView.RPC ("destroy", photonView.owner);
			}
			else {
				photonView.RPC ("destroy", PhotonNetwork.masterClient);
				if (!PhotonNetwork.isMasterClient) {
					Destroy (gameObject, time);
				}
			}

		}
	}
	[PunRPC]
	public void destroy()
	{
		Invoke ("destroydelay",time);
	}
	void destroydelay()
	{
		// Because the call is buffered via the server, clients that join later also drop their
		// copy.
		photonView.RPC ("destroyothers", PhotonTargets.AllBufferedViaServer);
		PhotonNetwork.Destroy (gameObject);
	}

	[PunRPC]
	public void destroyothers()
	{
		Destroy (gameObject);
	}
	public void DestroyParent()
	{
		Destroy (transform.parent.parent.gameObject);
	}
}
