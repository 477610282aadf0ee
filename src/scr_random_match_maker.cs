[System.Serializable]
public partial class scr_random_match_maker : Photon.MonoBehaviour
{
	public int number_of_players;
	
	/// <summary>
	/// Held as a plain object and cast to PhotonView each time an RPC is sent.
	/// </summary>
	public object ScenePhotonView;
	
	public bool in_game;
	
	public bool game_started;
	
	public UnityEngine.Transform[] portals;
	
	public UnityEngine.GUISkin gSkin;
	
	public UnityEngine.Texture2D border;
	
	public virtual void Awake()
	{
		PhotonNetwork.isMessageQueueRunning = true;
	}
	
	public virtual void Start()
	{
		// Connects with game version "1.0"; Photon matches only clients that use the same version
		// string.
		PhotonNetwork.ConnectUsingSettings("1.0");
		ScenePhotonView = (PhotonView)GetComponent(typeof(PhotonView));
		UnityEngine.MonoBehaviour.print(ScenePhotonView);
	}
	
	public virtual void Update()
	{
		// R redials, which the Disconnected label below tells the player to do.
		if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.R)) PhotonNetwork.ConnectUsingSettings("1.0");
	}
	
	public virtual void OnGUI()
	{
		UnityEngine.GUI.skin = gSkin;
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0,0,600,600), border);
		if(!in_game)
		{
			if(PhotonNetwork.connectionState == ConnectionState.Connecting) UnityEngine.GUI.Label(new UnityEngine.Rect(0,450,600,600), "Dialing...", "text2");
			if(PhotonNetwork.connectionState == ConnectionState.Connected) UnityEngine.GUI.Label(new UnityEngine.Rect(0,450,600,600), "Successful", "text2");
			if(PhotonNetwork.connectionState == ConnectionState.Disconnected) UnityEngine.GUI.Label(new UnityEngine.Rect(0,450,600,600), "Disconnected. Press R to dial...", "text2");
		}
		if(!game_started) UnityEngine.GUI.Label(new UnityEngine.Rect(0,80,600,600), "Composition 37", "Logo");
	}
	
	public virtual void OnJoinedLobby()
	{
		// Connection flow: lobby, then a random room; if none is found OnPhotonRandomJoinFailed
		// creates one, and either way OnJoinedRoom spawns the character.
		PhotonNetwork.JoinRandomRoom();
	}
	
	public virtual void OnJoinedRoom()
	{
		CreateCharacter();
	}
	
	public virtual void OnPhotonPlayerDisconnected(object player)
	{
		UnityEngine.MonoBehaviour.print("Left");
		// Only the master client sends RemovePlayer, so each departure is counted once on every
		// client.
		if(PhotonNetwork.isMasterClient) ((PhotonView)ScenePhotonView).RPC("RemovePlayer", PhotonTargets.All);
	}
	
	public virtual void OnMasterClientSwitched(object new_master)
	{
		if(PhotonNetwork.connected) UnityEngine.MonoBehaviour.print("Golly gosh!");
	}
	
	/// <summary>
	/// Creates this client's character at a random spawn point and counts it on every client.
	/// </summary>
	public virtual void CreateCharacter()
	{
		// Random.Range with int bounds excludes the upper bound, so with 3 portals the index is 0,
		// 1 or 2; portals must not be empty.
		PhotonNetwork.Instantiate("playerprefab", portals[UnityEngine.Random.Range(0, portals.Length)].position, UnityEngine.Quaternion.identity, 0);
		((PhotonView)ScenePhotonView).RPC("AddPlayer", PhotonTargets.AllBuffered);
		in_game = true;
		// Hides the logo for the rest of the session.
		game_started = true;
	}
	
	public virtual void OnPhotonRandomJoinFailed()
	{
		// Creates a room with no given name, visible and open, for at most 20 players.
		PhotonNetwork.CreateRoom(null, true, true, 20);
	}
	
	[UnityEngine.RPC]
	public virtual void AddPlayer()
	{
		number_of_players++;
		UnityEngine.MonoBehaviour.print("Gotcha!");
	}
	
	[UnityEngine.RPC]
	public virtual void RemovePlayer()
	{
		number_of_players--;
		UnityEngine.MonoBehaviour.print("Oh snap!");
	}
	
}
