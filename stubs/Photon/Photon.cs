// Stand-in for Photon PUN, the room server's client: not rebuilt. One local client in this process:
// connecting, the lobby and rooms are answered locally on the next frame, and since every networked
// object has one copy here, an RPC runs the [PunRPC] method on that object's own components (unless
// it is sent to another player alone, whose phone is not here).
// The host can let another player join the room and instantiate a prefab as theirs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView => GetComponent<PhotonView>();
	}
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public class PhotonPlayer
{
	public int ID { get; internal set; }
	public bool isLocal { get; internal set; }
	public bool isMasterClient => PhotonNetwork.masterClient == this;
	public override string ToString() => "#" + ID + (isLocal ? " (local)" : "");
}

public class RoomInfo { }

public class RoomOptions
{
	public bool isVisible = true;
	public byte maxPlayers;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}

public class PhotonStream { }

public class PhotonMessageInfo { }

public class PhotonView : UnityEngine.MonoBehaviour
{
	public int viewID;
	/// <summary>The player that owns the object; null for the room's (scene) objects.</summary>
	public PhotonPlayer owner;

	public int ownerId => owner == null ? 0 : owner.ID;

	void Awake() => PhotonNetwork.Claim(this);
	public bool isMine => owner == null ? PhotonNetwork.isMasterClient : owner.isLocal;

	public void TransferOwnership(PhotonPlayer newOwner) => owner = newOwner;

	// What is sent to another player (or to a master that is another player) runs on their phone, not here.
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (target != PhotonTargets.MasterClient || PhotonNetwork.masterClient == null || PhotonNetwork.masterClient.isLocal) Run(methodName, parameters);
	}
	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (targetPlayer == null || targetPlayer.isLocal) Run(methodName, parameters);
	}

	void Run(string methodName, object[] parameters)
	{
		foreach (var mb in gameObject.GetComponents<UnityEngine.MonoBehaviour>())
		{
			var m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == methodName && x.IsDefined(typeof(PunRPC)) && x.GetParameters().Length == parameters.Length);
			if (m == null) continue;
			try { m.Invoke(mb, parameters); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace); }
		}
	}
}

public static class PhotonNetwork
{
	static readonly PhotonPlayer local = new PhotonPlayer { ID = -1, isLocal = true };
	static readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	static bool online, inRoom, offline, roomOpen, joining, connecting;
	static int nextPlayerId = 1, nextViewId = 1, maxPlayers;
	static PhotonPlayer spawnOwner;

	// A view wakes inside Instantiate: it takes the owner being spawned and a new view id.
	internal static void Claim(PhotonView v)
	{
		v.owner = spawnOwner;
		v.viewID = nextViewId++;
	}

	static PhotonNetwork() { World.OnReset += Reset; }

	static void Reset()
	{
		online = inRoom = offline = roomOpen = joining = connecting = false;
		players.Clear();
		masterClient = null;
		local.ID = -1;
		nextPlayerId = nextViewId = 1;
		BackgroundTimeout = 0;
		unreachable = false;
	}

	/// <summary>For the host: while set, the server can't be reached and connecting answers OnFailedToConnectToPhoton.</summary>
	public static bool unreachable;

	public static float BackgroundTimeout;
	public static PhotonPlayer player => local;
	public static PhotonPlayer masterClient { get; private set; }
	public static PhotonPlayer[] playerList => players.ToArray();
	public static bool connected => online || offline;
	public static bool isMasterClient => inRoom && masterClient == local;

	public static bool offlineMode
	{
		get { return offline; }
		set
		{
			if (value == offline) return;
			if (inRoom) Leave();
			offline = value;
			if (value) online = false;
		}
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (offline || online || connecting) return false;
		connecting = true;
		World.Later(() =>
		{
			connecting = false;
			if (online || offline) return;
			if (unreachable) { Debug.Log("Photon: failed to connect"); World.Broadcast("OnFailedToConnectToPhoton"); return; }
			online = true;
			Debug.Log("Photon: connected (" + gameVersion + ")");
			World.Broadcast("OnConnectedToMaster");
			World.Broadcast("OnJoinedLobby");
		});
		return true;
	}

	public static void Disconnect()
	{
		if (inRoom) Leave();
		online = false;
		offline = false;
	}

	public static bool JoinRandomRoom()
	{
		if (offline) { Enter(); return true; }
		if (!online || inRoom || joining) { Debug.LogError("JoinRandomRoom failed: not connected to the master server, or a join is under way"); return false; }
		joining = true;
		World.Later(() =>
		{
			joining = false;
			if (roomOpen) Enter();
			else World.Broadcast("OnPhotonRandomJoinFailed");
		});
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions options, TypedLobby lobby)
	{
		if (!connected || inRoom || joining) { Debug.LogError("CreateRoom failed: not on the master server, or a join is under way"); return false; }
		if (offline) { Enter(); return true; }
		joining = true;
		maxPlayers = options == null ? 0 : options.maxPlayers;
		World.Later(() => { joining = false; roomOpen = true; Enter(); });
		return true;
	}

	// Joining makes the local player one of the room's players; a new room's first player is its master.
	static void Enter()
	{
		inRoom = true;
		local.ID = nextPlayerId++;
		players.Add(local);
		if (masterClient == null)
		{
			masterClient = local;
			World.Broadcast("OnCreatedRoom");
		}
		World.Broadcast("OnJoinedRoom");
	}

	static void Leave()
	{
		inRoom = false;
		players.Clear();
		masterClient = null;
		roomOpen = false;
		World.Broadcast("OnLeftRoom");
	}

	public static bool LeaveRoom()
	{
		if (!inRoom) return false;
		Leave();
		return true;
	}

	public static void LoadLevel(string levelName) => Application.LoadLevel(levelName);

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group) => Spawn(local, prefabName, position, rotation);

	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		if (!isMasterClient) { Debug.LogError("Failed to InstantiateSceneObject " + prefabName + ": only the master client can"); return null; }
		return Spawn(null, prefabName, position, rotation);
	}

	static GameObject Spawn(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
	{
		if (!inRoom) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room."); return null; }
		var prefab = Resources.Load(prefabName) as GameObject;
		if (prefab == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the prefab is in a Resources folder."); return null; }
		spawnOwner = owner;
		try { return UnityEngine.Object.Instantiate(prefab, position, rotation); }
		finally { spawnOwner = null; }
	}

	public static void Destroy(GameObject targetGo) => UnityEngine.Object.Destroy(targetGo);

	public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
	{
		if (!inRoom || !players.Contains(masterClientPlayer)) return false;
		if (masterClient == masterClientPlayer) return true;
		masterClient = masterClientPlayer;
		World.Broadcast("OnMasterClientSwitched", masterClientPlayer);
		return true;
	}

	/// <summary>For the host: whether the room holds its maxPlayers (0 is no limit), so the server refuses another player.</summary>
	public static bool roomFull => inRoom && maxPlayers > 0 && players.Count >= maxPlayers;

	/// <summary>For the host: another player (another phone) joins the online room, unless it is full.</summary>
	public static PhotonPlayer AddRemotePlayer()
	{
		if (!inRoom || offline || roomFull) return null;
		var p = new PhotonPlayer { ID = nextPlayerId++ };
		players.Add(p);
		World.Broadcast("OnPhotonPlayerConnected", p);
		return p;
	}

	/// <summary>For the host: a prefab instantiated by another player, owned by them.</summary>
	public static GameObject InstantiateAs(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation) => Spawn(owner, prefabName, position, rotation);
}
