using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//This is the Player Character that we instantiate on the network
public class scr_network_character : Photon.MonoBehaviour {

	object correctAnim;
	public object ScenePhotonView;
	public string story = string.Empty;
	public string g_info = string.Empty;
	public bool game_end = false;
	public object mov_controller;
	public bool no_cursor = false;
	public Transform[] portals;
	public bool game_win = false;
	public bool session_finished = false;
	public object anim_script;
	public GUISkin gSkin;
	public Texture2D gui_cursor;
	Vector3 correctPlayerPos = Vector3.zero; // We lerp towards this
	Quaternion correctPlayerRot = Quaternion.identity; // We lerp towards this
	public AudioClip[] walkSounds; //the array of audio clips
	public float audioStepLength = 0.3f; //how many seconds for each public AudioClip
	
	// Use this for initialization
	public void Awake () {
		// Appending viewID keeps names unique when several player copies share one prefab.
		gameObject.name = gameObject.name + photonView.viewID; //set the displayed name to the PhotonView.viewID (for debugging)
		}
	
	// Use this for initialization
	public void Start () {
		//gets 8 objects from game scene to spawn our Player after dying
		portals[0] = GameObject.Find("_spawn_point1").transform;
		portals[1] = GameObject.Find("_spawn_point2").transform;
		portals[2] = GameObject.Find("_spawn_point3").transform;
		portals[3] = GameObject.Find("_spawn_point4").transform;
		portals[4] = GameObject.Find("_spawn_point5").transform;
		portals[5] = GameObject.Find("_spawn_point6").transform;
		portals[6] = GameObject.Find("_spawn_point7").transform;
		portals[7] = GameObject.Find("_spawn_point8").transform;
		//useful components for this player script
		mov_controller = GetComponent("CharacterMotor");
		anim_script = GetComponent("CharacterMotor");
		
		//scene view ID
		ScenePhotonView = (PhotonView)GetComponent(typeof(PhotonView));
		
		// Starts fully black and clears, hiding the spawn moment.
		StartCoroutine(FadeOut(0.2f));//just fade out on start
		StartCoroutine(PlayStepSounds());
	}
	
	public void OnGUI() {
		
		GUI.skin = gSkin;
		
		// Draws the cursor only while an in-range object is targeted and no interaction has hidden
		// it.
		if (g_info != string.Empty && no_cursor != true){
			
			// Drawn at 300,300 in GUI coordinates to match the ray below; GUI y runs top-down
			// while the ray's screen y runs bottom-up.
			GUI.DrawTexture(new Rect(300, 300, 16, 16), gui_cursor); //not so nice cursor at the mid
		
		}
		
		if (session_finished){
			GUI.Label(new Rect (0, 80, 600, 600),"Game session finished", "Logo");
		}
		
		
		
		
	}
	
	// This function is called on all clients.
	public void Update () {
		
		// Re-locked every frame since the lock can be lost, e.g. on focus change.
		Screen.lockCursor = true;
		if (!photonView.isMine) { //get smooth coordinates for other players object (synchronize)
			
			// Remote copies ease toward the last received pose; 5 × deltaTime covers about 5/60 of
			// the gap per frame at 60 fps.
			transform.position = Vector3.Lerp(transform.position, correctPlayerPos, Time.deltaTime * 5);
			transform.rotation = Quaternion.Lerp(transform.rotation, correctPlayerRot, Time.deltaTime * 5);
			
		}
		// Falling below y = -25 counts as death; before winning it respawns at a random spawn
		// point, after winning it sends the player to "_end".
		if(transform.position.y <= -25) {
			if (!game_win){ //it means respawn
				
				transform.position = portals[UnityEngine.Random.Range(0, portals.Length)].transform.position;
				StartCoroutine(FadeOut(0.2f));
				
			}
			else{ //teleport player to final
				
				transform.position = GameObject.Find("_end").transform.position;
				transform.rotation = GameObject.Find("_end").transform.rotation;
				StartCoroutine(FadeOut(0.2f));
				
			}
			
		}
		// Must use the same screen point as the drawn cursor so the aimed object matches what is
		// shown.
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(300,Screen.height - 300,0));
		RaycastHit hit;
		if(photonView.isMine && Physics.Raycast(ray, out hit) && game_end != true){
			if (hit.transform.tag == "info"){ //we have found an object
				float obj_dist = Vector3.Distance(hit.transform.position,transform.position); //what is distance to it
				
				// Every "info"-tagged object needs a scr_info component, or this throws.
				if (hit.transform && obj_dist <= hit.transform.GetComponent<scr_info>().obj_range){//if we are in range
					
					g_info = hit.transform.GetComponent<scr_info>().obj_name; //show info title
					if(Input.GetMouseButton(1)){ //right button - read an object story
						story = hit.transform.GetComponent<scr_info>().obj_info;
					}
					else{
						story = string.Empty;
					}
					if (Input.GetMouseButtonDown(0)){//left btn - activate / interract, etc
						//hacktyon! (call)  telephone part
						if (hit.transform.name == "phone" && hit.transform.GetComponent<scr_phone>().phn_state == "normal"){
							// calling false means nobody else rang this phone, so this player
							// becomes the caller.
							if (hit.transform.GetComponent<scr_phone>().calling == false){//we made an outcoming call
								//do this only if we initiated the phone
								hit.transform.GetComponent<scr_phone>().RingPhone();
								hit.transform.GetComponent<scr_phone>().player_st = transform;
								((Component)mov_controller).GetComponent<CharacterMotor>().canControl = false;//disable movement
								no_cursor = true;//hide ingame cursor
								((Behaviour)GetComponent("MouseLook")).enabled = false;
								((Behaviour)transform.Find("MainCamera").GetComponent("MouseLook")).enabled = false;
								StartCoroutine(FadeIn(0.2f));
							}else{//for The Callee
								StartCoroutine(FadeIn(0.2f));
								((PhotonView)ScenePhotonView).RPC("Ring", PhotonTargets.OthersBuffered); //play ring sound for the other players - RPC method is declared below
								hit.transform.Find("snd_pick_off").GetComponent<AudioSource>().Play();
								hit.transform.GetComponent<scr_phone>().player_st = transform;
								hit.transform.GetComponent<scr_phone>().RingPhone2();
								((Component)mov_controller).GetComponent<CharacterMotor>().canControl = false;//disable movement
								no_cursor = true;//hide ingame cursor
								((Behaviour)GetComponent("MouseLook")).enabled = false;
								((Behaviour)transform.Find("MainCamera").GetComponent("MouseLook")).enabled = false;
								// Answering a call switches the fall-out path from respawn to the
								// "_end" teleport.
								game_win = true;//now the next logic of the game
							}
						}
						//the door finishes our session
						if (hit.transform.name == "doorknob" && session_finished == false){
							StartCoroutine(FadeIn(0.2f));
							session_finished = true; //we finished our session
							hit.transform.Find("open").GetComponent<AudioSource>().Play();
							((Component)mov_controller).GetComponent<CharacterMotor>().canControl = false;//disable movement
							no_cursor = true;//hide ingame cursor
							((Behaviour)GetComponent("MouseLook")).enabled = false;
							((Behaviour)transform.Find("MainCamera").GetComponent("MouseLook")).enabled = false;
						}
						//move to the blue levels
						if (hit.transform.name == "bed1"){
							// Switches ambient light to the blue tint before the level swap.
							RenderSettings.ambientLight = new Color(0, 0, 0.35f, 0);
							GameObject.Find("_level_core").SendMessageUpwards("ZeroCube", SendMessageOptions.DontRequireReceiver);
							
							// Lifts the player to y = 50 between the two messages so the player is
							// above the area being rebuilt.
							transform.position = new Vector3(transform.position.x, 50, transform.position.z);
							
							GameObject.Find("_level_core").SendMessageUpwards("BlueCube", SendMessageOptions.DontRequireReceiver);
						}
						//dialog messages and other emails, etc
						if (hit.transform.name == "mailbox"){
							hit.transform.SendMessageUpwards("Dialog", SendMessageOptions.DontRequireReceiver);
						}
						if (hit.transform.name == "car_untrue"){//play messages
							hit.transform.SendMessageUpwards("Dialog", SendMessageOptions.DontRequireReceiver);
						}
						if (hit.transform.name == "car_true"){
							hit.transform.SendMessageUpwards("Dialog", SendMessageOptions.DontRequireReceiver);
						}
					}
				}else{
					story = string.Empty;
					g_info = string.Empty;
				}
			}else{
				// Any miss or non-info hit clears both texts so stale info never lingers.
				g_info = string.Empty;
				story = string.Empty;
			}
			
		}else{
				g_info = string.Empty;
				story = string.Empty;
			}
			
			
		}
		
	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
		if (stream.isWriting) { //we own this player: send the others our pose
			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);
		}
		else { //another player's copy: receive the pose that Update eases toward
			correctPlayerPos = (Vector3)stream.ReceiveNext();
			correctPlayerRot = (Quaternion)stream.ReceiveNext();
		}
	}
	
	
	//footsteps 
	//play the sounds
	public IEnumerator PlayStepSounds() {
		CharacterController controller;//our player
		controller = (CharacterController)GetComponent(typeof(CharacterController)); //and we get the character controller for movement
		while(true){ //yield statements only work inside iterators, and are required for coroutines
			if (controller.isGrounded && controller.velocity.magnitude > 0.3f){ //if the player is on the ground and moving faster than a certain velocity
				audio.clip = walkSounds[UnityEngine.Random.Range(0, walkSounds.Length)]; audio.Play();
				yield return new UnityEngine.WaitForSeconds (audioStepLength); //causes the function to "sleep" for the amount of seconds specified by audioStepLength
			}
			else{ //otherwise do nothing
				yield return null; //returning null causes the function to "sleep" until the next frame
			}
		}
	}
	
	/// <summary>
	/// Runs on each receiving client and plays that client's copy of the bell.
	/// </summary>
	[UnityEngine.RPC] //used for any actions
	public void Ring() {
		//We use the AudioSource component of the bell sound on our prefab
		transform.Find("sounds/bell").GetComponent<AudioSource>().PlayOneShot(transform.Find("sounds/bell").GetComponent<AudioSource>().clip);
		}
	
	//fade methods
	public IEnumerator FadeIn(float fadeLength) {
		Transform black_scr = transform.Find("MainCamera/fx_camera/fx_black");
		Color black_color = black_scr.GetComponent<Renderer>().material.color;
		// Starts transparent so repeated calls always play the full fade.
		black_color.a = 0;
		black_scr.GetComponent<Renderer>().material.color = black_color;
		float time = 0;
		while (time < fadeLength) {
			time = time + Time.deltaTime;
			// Alpha rises 0 to 1 over fadeLength seconds; e.g. 0.1 s into 0.2 gives 0.5.
			float alpha = Mathf.InverseLerp(0, fadeLength, time);
			black_color = black_scr.GetComponent<Renderer>().material.color;
			black_color.a = alpha;
			black_scr.GetComponent<Renderer>().material.color = black_color;
			yield return null;
		}
		black_color = black_scr.GetComponent<Renderer>().material.color;
		// Forced to exactly 1 because the last step can stop short of it.
		black_color.a = 1;
		black_scr.GetComponent<Renderer>().material.color = black_color;
		yield return null;	
	}
	public IEnumerator FadeOut(float fadeLength) {
		Transform black_scr = transform.Find("MainCamera/fx_camera/fx_black");
		Color black_color = black_scr.GetComponent<Renderer>().material.color;
		black_color.a = 1;
		black_scr.GetComponent<Renderer>().material.color = black_color;
		float time = 0;
		while (time < fadeLength) {
			time = time + Time.deltaTime;
			// Reversed bounds make alpha fall from 1 to 0.
			float alpha = Mathf.InverseLerp(fadeLength, 0, time);
			black_color = black_scr.GetComponent<Renderer>().material.color;
			black_color.a = alpha;
			black_scr.GetComponent<Renderer>().material.color = black_color;
			yield return null;
		}
		black_color = black_scr.GetComponent<Renderer>().material.color;
		// Forced to exactly 0 so the screen ends fully clear.
		black_color.a = 0;
		black_scr.GetComponent<Renderer>().material.color = black_color;
		yield return null;
	}
	
}
