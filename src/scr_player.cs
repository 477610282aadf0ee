/// <summary>
/// Drives the first-person player's interaction and session end. Each frame it locks the cursor,
/// toggles a quit prompt, and casts a ray through the screen crosshair to pick Info-tagged objects
/// in range, whose name and, while the right button is held, description go into g_info and story.
/// Left-clicking named objects starts a door ending, moves the player for the bed, or sends Dialog
/// to the clicked object. Door endings stop movement, set game_end and game_end_type and start
/// FadeIn on the fx_black overlay, and OnGUI shows the end label only once that overlay's alpha
/// reaches 1. Start runs FadeOut so the scene appears from behind the overlay.
/// </summary>
[System.Serializable]
public class scr_player : UnityEngine.MonoBehaviour
{
	public object mov_controller;
	
	public bool game_end;
	
	public string game_end_type = string.Empty;
	
	public bool to_quit;
	
	public object game_cam1;
	
	public string story = string.Empty;
	
	public string g_info = string.Empty;
	
	public UnityEngine.Texture2D gui_cursor;
	
	public UnityEngine.GUISkin gSkin;
	
	public virtual void Awake()
	{
		
	}
	
	public virtual void Start()
	{
		// Looked up by type name and stored as a plain object, so the door branches cast it back
		// to Component before reaching CharacterMotor.
		mov_controller = GetComponent("CharacterMotor");
		StartCoroutine(FadeOut(5.0F));
	}
	
	public virtual void Update()
	{
		// The cursor stays locked during play and is released once a door ending sets game_end.
		if (!game_end)
		{
			UnityEngine.Screen.lockCursor = true;
		}
		if(game_end)
		{
			UnityEngine.Screen.lockCursor = false;
		}
		// Escape toggles the quit prompt, and F1 leaves for main_menu only while that prompt is
		// shown; both are ignored after an ending.
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape) && !game_end)
		{
			to_quit = !to_quit;
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F1) && to_quit && !game_end) UnityEngine.Application.LoadLevel("main_menu");
		// The ray is cast through the crosshair at (300,300) of the 600x600 GUI layout, not through
		// the mouse position; GUI y runs top-down while the ray's screen y runs bottom-up.
		UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(new UnityEngine.Vector3(300,UnityEngine.Screen.height - 300,0));
		UnityEngine.RaycastHit hit;
		if(UnityEngine.Physics.Raycast(ray, out hit) && !game_end)
		{
			if(hit.transform.tag=="Info")
			{
				float dist = UnityEngine.Vector3.Distance(hit.transform.position, transform.position);
				// Info objects answer only within their scr_info.obj_range of the player's own
				// position, e.g. with range 3 a distance of 2.5 shows the name, while a distance
				// of 4 clears both texts.
				if(hit.transform && dist <= hit.transform.GetComponent<scr_info>().obj_range)
				{
					g_info = hit.transform.GetComponent<scr_info>().obj_name;
					if(UnityEngine.Input.GetMouseButton(1)) story = hit.transform.GetComponent<scr_info>().obj_info;
					else story = string.Empty;
					if(UnityEngine.Input.GetMouseButtonDown(0))
					{
						if(hit.transform.name=="door_green")
						{
							((UnityEngine.Component)mov_controller).GetComponent<CharacterMotor>().canControl = false;
							// White ambient light and a white overlay make the FadeIn below fade
							// to white, because FadeIn changes only alpha; the blue door skips
							// this, so its fade keeps the overlay's existing color.
							UnityEngine.RenderSettings.ambientLight = UnityEngine.Color.white;
							transform.Find("MainCamera/fx_camera/fx_black").renderer.material.color = UnityEngine.Color.white;
							((UnityEngine.AudioSource)transform.Find("sound_open").GetComponent(typeof(UnityEngine.AudioSource))).Play();
							game_end = true;
							StartCoroutine(FadeIn(1.0F));
							game_end_type="White";
							to_quit=false;
						}
						if(hit.transform.name=="door_blue")
						{
							((UnityEngine.Component)mov_controller).GetComponent<CharacterMotor>().canControl = false;
							((UnityEngine.AudioSource)transform.Find("sound_open").GetComponent(typeof(UnityEngine.AudioSource))).Play();
							game_end = true;
							StartCoroutine(FadeIn(1.0F));
							game_end_type="Black";
							to_quit=false;
						}
						if(hit.transform.name=="bed1")
						{
							// The bed darkens ambient light to blue, lifts the player to height
							// 50, and messages _level_core and its parents with ZeroCube before
							// the move and BlueCube after it; DontRequireReceiver means no error
							// when nothing handles them.
							UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(0.0F, 0.0F, 0.35F, 0.0F);
							UnityEngine.GameObject.Find("_level_core").SendMessageUpwards("ZeroCube", UnityEngine.SendMessageOptions.DontRequireReceiver);
							UnityEngine.Vector3 pos = transform.position;
							pos.y = 50;
							transform.position = pos;
							UnityEngine.GameObject.Find("_level_core").SendMessageUpwards("BlueCube", UnityEngine.SendMessageOptions.DontRequireReceiver);
						}
						if(hit.transform.name=="mailbox") hit.transform.SendMessageUpwards("Dialog", UnityEngine.SendMessageOptions.DontRequireReceiver);
						if(hit.transform.name=="car_untrue") hit.transform.SendMessageUpwards("Dialog", UnityEngine.SendMessageOptions.DontRequireReceiver);
						if(hit.transform.name=="car_true") hit.transform.SendMessageUpwards("Dialog", UnityEngine.SendMessageOptions.DontRequireReceiver);
					}
				}
				else{story=string.Empty;g_info=string.Empty;}
			}else{g_info=string.Empty;story=string.Empty;}
		}else{g_info=string.Empty;story=string.Empty;}
		// R reloads "scene" at any time, even after an ending.
		if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.R)) UnityEngine.Application.LoadLevel("scene");
	}
	
	public virtual void OnGUI()
	{
		UnityEngine.GUI.skin = gSkin;
		if(game_end) if(!(transform.Find("MainCamera/fx_camera/fx_black").renderer.material.color.a < 1.0F))
		{
			if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape)) UnityEngine.Application.Quit ();
			if(game_end_type=="White") UnityEngine.GUI.Label(new UnityEngine.Rect(0,50,600,600), "Game Session\nfinished", "SessWhite");
			if(game_end_type=="Black") UnityEngine.GUI.Label(new UnityEngine.Rect(0,50,600,600), "Game Session\nfinished", "SessEnd");
			if(game_end_type=="Interrupted") UnityEngine.GUI.Label(new UnityEngine.Rect(0,50,600,600), "Game Session interrupted", "SessEnd");
		}
		if(to_quit) UnityEngine.GUI.Label(new UnityEngine.Rect(150,50,600,600), "Are you sure you want to quit?"+"\nF1  - quit"+"\nEsc - return", "text1");
		// The crosshair texture covers the 600x600 layout only while an in-range Info object is
		// targeted.
		if(g_info!=string.Empty) UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0,0,600,600), gui_cursor);
	}
	
	public virtual System.Collections.IEnumerator FadeIn(float fadeLength)
	{
		var black_scr = transform.Find("MainCamera/fx_camera/fx_black");
		var c = black_scr.renderer.material.color;
		c.a = 0;
		black_scr.renderer.material.color = c;
		float time = 0;

		while (time < fadeLength)
		{
			time += UnityEngine.Time.deltaTime;
			var c2 = black_scr.renderer.material.color;
			// InverseLerp maps elapsed time to alpha from 0 to 1, e.g. 0.25 s into a 1 s fade
			// gives 0.25; the assignment after the loop pins alpha to exactly 1, which OnGUI waits
			// for.
			c2.a = UnityEngine.Mathf.InverseLerp(0, fadeLength, time);
			black_scr.renderer.material.color = c2;
			yield return null;
		}
		
		var c3 = black_scr.renderer.material.color;
		c3.a = 1;
		black_scr.renderer.material.color = c3;
		yield return null;
	}
	
	public virtual System.Collections.IEnumerator FadeOut(float fadeLength)
	{
		var black_scr = transform.Find("MainCamera/fx_camera/fx_black");
		var c = black_scr.renderer.material.color;
		c.a = 1;
		black_scr.renderer.material.color = c;
		float time = 0;

		while (time < fadeLength)
		{
			time += UnityEngine.Time.deltaTime;
			var c2 = black_scr.renderer.material.color;
			// Reversed bounds make alpha fall from 1 to 0, e.g. 2 s into a 5 s fade gives 0.6.
			c2.a = UnityEngine.Mathf.InverseLerp(fadeLength, 0, time);
			black_scr.renderer.material.color = c2;
			yield return null;
		}
		
		var c3 = black_scr.renderer.material.color;
		c3.a = 0;
		black_scr.renderer.material.color = c3;
		yield return null;
	}
	
}
