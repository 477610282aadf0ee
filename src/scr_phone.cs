using UnityEngine;

//hachyvaem
public class scr_phone : Photon.MonoBehaviour {
	
	//sounds
	public string phn_state = "normal";
	//API things
	public object ScenePhotonView;
	/// <summary>
	/// Set true by rpc_Ring when another player rings this phone.
	/// </summary>
	public bool calling = false;//is non-active player busy
	public Transform player_st;
	public object player_st_net;
	// Use this for initialization
	public void Start () {
		//scene view ID
		ScenePhotonView = (PhotonView)GetComponent(typeof(PhotonView));
		}
	
	// Update is called once per frame
	public void Update () {
		//ring off / active player hangup
		if (Input.GetMouseButtonDown(1) && phn_state == "call"){
			// Right click hangs up for the caller ("call") or the callee ("callout") on this
			// client.
			RingOff();
		}
		if (Input.GetMouseButtonDown(1) && phn_state == "callout"){
			RingOff2();
		}
		
	}
	
	public void RingPhone () {
		if (calling == false){
			((PhotonView)ScenePhotonView).RPC("rpc_Ring", PhotonTargets.OthersBuffered); //play ring sound for the other players
			phn_state = "call";
			transform.Find("snd_beep").GetComponent<AudioSource>().Play();
			transform.Find("snd_pick").GetComponent<AudioSource>().Play();
		}
	}
	//ring phone and quit
	public void RingPhone2 () {
		if (calling == true){
			phn_state = "callout";
			transform.Find("snd_ring").GetComponent<AudioSource>().Stop();
			transform.Find("snd_beep").GetComponent<AudioSource>().Play();
			transform.Find("snd_pick").GetComponent<AudioSource>().Play();
		}
	}

	public void RingOff () {
		((PhotonView)ScenePhotonView).RPC("rpc_Ring_off", PhotonTargets.AllBuffered); //stop ring sound for all players
		calling = false;
		//the game continue
		((Component)player_st.GetComponent<scr_network_character>().mov_controller).GetComponent<CharacterMotor>().canControl = true;//enable movement
		player_st.GetComponent<scr_network_character>().StartCoroutine(player_st.GetComponent<scr_network_character>().FadeOut(0.2f));
		player_st.GetComponent<scr_network_character>().no_cursor = false;
		transform.Find("snd_beep").GetComponent<AudioSource>().Stop();
		transform.Find("snd_pick_off").GetComponent<AudioSource>().Play();
		((Behaviour)player_st.GetComponent<scr_network_character>().GetComponent("MouseLook")).enabled = true;
		((Behaviour)player_st.transform.Find("MainCamera").GetComponent("MouseLook")).enabled = true;

	}
	public void RingOff2 () {
		calling = false;
		// This state matches no check, so this phone stays unusable here after the call.
		phn_state = "kkk";
		player_st.transform.Find("sounds/off").GetComponent<AudioSource>().Play(); //backgr music (normal level)		
		//the game continue
		((Component)player_st.GetComponent<scr_network_character>().mov_controller).GetComponent<CharacterMotor>().canControl = true;//enable movement
		player_st.GetComponent<scr_network_character>().StartCoroutine(player_st.GetComponent<scr_network_character>().FadeOut(0.2f));
		player_st.GetComponent<scr_network_character>().no_cursor = false;
		transform.Find("snd_beep").GetComponent<AudioSource>().Stop();
		transform.Find("snd_pick_off").GetComponent<AudioSource>().Play();
		((Behaviour)player_st.GetComponent<scr_network_character>().GetComponent("MouseLook")).enabled = true;
		((Behaviour)player_st.transform.Find("MainCamera").GetComponent("MouseLook")).enabled = true;
		//call out finish	
		player_st.position = GameObject.Find("_end").transform.position;
	}
	//Talk to Me - what is the plyer who call?
	public void SetPlayer (Transform plr) {
		((PhotonView)ScenePhotonView).RPC("set_player_net", PhotonTargets.AllBuffered, (PhotonView)plr.GetComponent(typeof(PhotonView))); //share the calling player
	}
	[UnityEngine.RPC]
	public void rpc_Ring() {
		transform.Find("snd_ring").GetComponent<AudioSource>().Play();
		calling = true;
	}
	
	[UnityEngine.RPC]
	public void rpc_Ring_off() {
		transform.Find("snd_ring").GetComponent<AudioSource>().Stop();
		calling = false;
		phn_state = "normal";
		
	}
	[UnityEngine.RPC]
	public void set_player_net(PhotonView plyr) {
		// Holds the shared caller; nothing in this class reads it.
		player_st_net = plyr;
		
	}
}
