// Stand-in for Photon Unity Networking (PUN) and its game server: one client with the server in the
// same process; no network and no address. Each answer of the server comes at the start of a later
// frame. Only the members that the scripts in src/ call, plus the few a host needs (marked "host").
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ConnectionState { Disconnected, Connecting, Connected }

public enum PeerState { Disconnected, Connecting, JoinedLobby, Joining, Joined }

public enum PhotonTargets { All, Others, AllBuffered, OthersBuffered }

public class Room {
	public string name;
	public bool visible, open;
	public int maxPlayers, playerCount;
}

public static class PhotonNetwork {
	public static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>(); // host
	public static PeerState connectionStateDetailed;
	public static bool isMasterClient, isMessageQueueRunning = true;
	public static Room room;
	static List<Room> rooms = new List<Room>(); // the server's
	static Queue<KeyValuePair<int, Action>> answers = new Queue<KeyValuePair<int, Action>>();
	static int last_view_id = 1000;

	public static ConnectionState connectionState {
		get {
			if (connectionStateDetailed == PeerState.Disconnected) return ConnectionState.Disconnected;
			return connectionStateDetailed == PeerState.Connecting ? ConnectionState.Connecting : ConnectionState.Connected;
		}
	}
	public static bool connected { get { return connectionState == ConnectionState.Connected; } }

	public static void ConnectUsingSettings(string version) {
		if (connectionStateDetailed != PeerState.Disconnected) return;
		Console.WriteLine("photon: connecting, version " + version);
		connectionStateDetailed = PeerState.Connecting;
		answer(() => {
			connectionStateDetailed = PeerState.JoinedLobby;
			Engine.broadcast("OnJoinedLobby");
		});
	}
	public static void JoinRandomRoom() {
		connectionStateDetailed = PeerState.Joining;
		answer(() => {
			var r = rooms.Find(x => x.open && x.playerCount < x.maxPlayers);
			if (r != null) join(r, false);
			else {
				connectionStateDetailed = PeerState.JoinedLobby;
				Engine.broadcast("OnPhotonRandomJoinFailed");
			}
		});
	}
	public static void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers) {
		connectionStateDetailed = PeerState.Joining;
		answer(() => {
			// A null name becomes "room" plus a count here, whereas the real Photon server makes
			// up a unique name.
			var r = new Room { name = roomName ?? "room" + (rooms.Count + 1), visible = isVisible, open = isOpen, maxPlayers = maxPlayers };
			rooms.Add(r);
			join(r, true);
		});
	}
	static void join(Room r, bool master) {
		r.playerCount++;
		room = r;
		isMasterClient = master;
		connectionStateDetailed = PeerState.Joined;
		Console.WriteLine("photon: joined " + r.name);
		Engine.broadcast("OnJoinedRoom");
	}
	public static void Disconnect() { // host
		if (room != null && --room.playerCount == 0) rooms.Remove(room);
		room = null;
		isMasterClient = false;
		answers.Clear();
		connectionStateDetailed = PeerState.Disconnected;
		Console.WriteLine("photon: disconnected");
	}
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group) {
		if (room == null) {
			Console.WriteLine("photon: error: can't instantiate " + prefabName + " outside a room");
			return null;
		}
		var g = prefabs[prefabName]();
		g.GetComponent<PhotonView>().viewID = ++last_view_id;
		g.transform.position = position;
		g.transform.rotation = rotation;
		Engine.awake_new();
		return g;
	}
	internal static void dispatch() {
		while (isMessageQueueRunning && answers.Count > 0 && answers.Peek().Key < Time.frameCount) answers.Dequeue().Value();
	}
	static void answer(Action a) { answers.Enqueue(new KeyValuePair<int, Action>(Time.frameCount, a)); }
}

public class PhotonView : Component {
	public int viewID;
	public bool isMine = true; // false for a copy that stands for another player's object
	public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
		// Others and OthersBuffered only print a line here, and All or AllBuffered only call this
		// object's scripts; PUN sends the call over the network and, for All, also runs it
		// locally.
		if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) Console.WriteLine("photon: rpc " + methodName + " sent to the other players");
		else gameObject.send(methodName, parameters);
	}
}

public class PhotonStream {
	public bool isWriting;
	Queue<object> data = new Queue<object>();
	public PhotonStream(bool isWriting) { this.isWriting = isWriting; }
	public void SendNext(object value) { data.Enqueue(value); }
	public object ReceiveNext() { return data.Dequeue(); }
}

public class PhotonMessageInfo { }

namespace Photon {
	public class MonoBehaviour : UnityEngine.MonoBehaviour {
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}
