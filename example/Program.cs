// The start: a console host that does Unity's part for the scripts in src/, on the stand-ins in
// stubs/. It builds the levels, registers the prefabs, and runs the commands typed on standard
// input, one a line, until its end or until the game quits.
using System;
using System.Globalization;
using UnityEngine;

// Builders must be registered before the first load: Engine.load skips a level name it cannot find
// and leaves an empty scene.
Levels.register();
// The first command-line argument picks the opening level; with none, the game starts on "splash".
Engine.load(args.Length > 0 ? args[0] : "splash");
// Engine.quit is tested before each read, so after Application.Quit no further line is read; end
// of input (ReadLine gives null) also stops the loop.
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) Levels.command(line);

public static class Levels {
	/// <summary>
	/// These assets are made once and shared by every level and prefab; Engine.load clears the
	/// scene's objects, not these.
	/// </summary>
	static GUISkin skin = new GUISkin { name = "skin" };
	static Texture2D cursor = new Texture2D { name = "cursor" };
	static AudioClip[] steps = { new AudioClip { name = "step1" }, new AudioClip { name = "step2" }, new AudioClip { name = "step3" } };

	/// <summary>
	/// The keys are the names that Engine.load and PhotonNetwork.Instantiate look up. A prefab
	/// builder runs on each Instantiate call, so each call makes fresh objects, and an unregistered
	/// prefab name throws KeyNotFoundException there.
	/// </summary>
	public static void register() {
		Engine.levels["splash"] = splash;
		Engine.levels["scene_snow"] = scene_snow;
		Engine.levels["scene"] = scene;
		PhotonNetwork.prefabs["playerprefab"] = player_prefab;
		PhotonNetwork.prefabs["monsterprefab"] = monster_prefab;
	}

	public static void splash() {
		var g = obj("splash", null, 0, 0, 0);
		g.AddComponent<Renderer>();
		g.AddComponent<scr_splashscreen>();
	}

	// the networked level
	public static void scene_snow() {
		var logic = obj("logic", null, 0, 0, 0);
		var maker = logic.AddComponent<scr_random_match_maker>();
		maker.gSkin = skin;
		maker.border = new Texture2D { name = "border" };
		maker.portals = new Transform[8];
		// Eight spawn points in a row along x, five units apart and numbered from 1: i = 7 gives
		// "_spawn_point8" at (35, 0, 0).
		for (int i = 0; i < 8; i++) maker.portals[i] = obj("_spawn_point" + (i + 1), null, i * 5, 0, 0).transform;
		logic.AddComponent<scr_game_logic>().gSkin = skin;
		logic.AddComponent<PhotonView>();
		obj("_end", null, 0, 0, -50);
		obj("_level_core", null, 0, 0, 0);
		info("info", "phone", "doorknob", "bed1", "mailbox", "car_untrue", "car_true");
		// This relies on info having just made "phone"; Find returns the first object of that
		// name, and a null here would make AddComponent throw.
		var phone = GameObject.Find("phone");
		phone.AddComponent<scr_phone>();
		phone.AddComponent<PhotonView>();
		foreach (var s in new[] { "snd_ring", "snd_beep", "snd_pick", "snd_pick_off" }) sound(s, phone.transform);
		sound("open", GameObject.Find("doorknob").transform);
		scenery();
	}

	// the single-player level
	public static void scene() {
		var player = body("player");
		var script = player.AddComponent<scr_player>();
		script.gSkin = skin;
		script.gui_cursor = cursor;
		player.AddComponent<scr_footsteps>().walkSounds = steps;
		sound("sound_open", player.transform);
		info("Info", "door_green", "door_blue", "bed1", "mailbox", "car_untrue", "car_true");
		obj("_level_core", null, 0, 0, 0);
		scenery();
	}

	public static GameObject player_prefab() {
		var player = body("playerprefab");
		var script = player.AddComponent<scr_network_character>();
		script.portals = new Transform[8];
		script.gSkin = skin;
		script.gui_cursor = cursor;
		script.walkSounds = steps;
		player.AddComponent<PhotonView>();
		player.AddComponent<scr_net>();
		var sounds = obj("sounds", player.transform, 0, 0, 0).transform;
		sound("bell", sounds);
		sound("off", sounds);
		return player;
	}

	public static GameObject monster_prefab() {
		var monster = obj("monsterprefab", null, 0, 0, 0);
		monster.AddComponent<PhotonView>();
		monster.AddComponent<Animation>().add_clip("walk");
		monster.AddComponent<scr_creature_animation>();
		return monster;
	}

	// a player's body, with its camera and the fade overlay in front of it
	static GameObject body(string name) {
		var player = obj(name, null, 0, 0, 0);
		player.AddComponent<CharacterMotor>();
		player.AddComponent<MouseLook>();
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		var cam = obj("MainCamera", player.transform, 0, 2, 0);
		// Camera.main looks for this tag, and goto and at go through Camera.main. In scene_snow no
		// body exists until a player prefab is instantiated, so both commands are reported as
		// unknown until then.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<MouseLook>();
		cam.AddComponent<scr_head_bobber>();
		cam.AddComponent<scr_camera_misc>();
		obj("fx_black", obj("fx_camera", cam.transform, 0, 0, 0).transform, 0, 0, 1).AddComponent<Renderer>().material.color = new Color(0, 0, 0, 1);
		return player;
	}

	// the things a player can look at, side by side, 10 units ahead of the spawn points
	static void info(string tag, params string[] names) {
		for (int i = 0; i < names.Length; i++) {
			// Names stand five units apart at height 1 and z = 10: i = 3, the mailbox in both
			// levels, stands at (15, 1, 10).
			var g = obj(names[i], null, i * 5, 1, 10);
			g.tag = tag;
			g.AddComponent<SphereCollider>();
			var script = g.AddComponent<scr_info>();
			script.obj_name = names[i];
			script.obj_info = "The story of the " + names[i] + ".";
			script.obj_range = 3;
		}
	}

	static void scenery() {
		var rain = obj("rain", null, 0, 10, 0);
		rain.AddComponent<ParticleEmitter>().particles = new[] {
			new Particle { energy = 5 }, new Particle { energy = 20, position = new Vector3(1, 5, 1) }, new Particle { energy = 8 } };
		rain.AddComponent<rainscript>().explosionObject = obj("explosion", null, 0, -100, 0).transform;
		var tree = obj("tree", null, 20, 0, 30);
		tree.AddComponent<Animation>().add_clip("Take 0010");
		tree.AddComponent<scr_animate>();
		var grass = obj("grass", null, 0, 0, 0);
		grass.AddComponent<Renderer>();
		grass.AddComponent<scr_noise>();
		var vignette = obj("vignette", null, 0, 0, 0);
		vignette.AddComponent<Renderer>();
		vignette.AddComponent<scr_vignette>();
	}

	/// <summary>
	/// Coordinates are local to parent, and world ones when parent is null; the GameObject
	/// constructor puts the object into Engine.scene, so it belongs to the level being built.
	/// </summary>
	static GameObject obj(string name, Transform parent, float x, float y, float z) {
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static void sound(string name, Transform parent) {
		obj(name, parent, 0, 0, 0).AddComponent<AudioSource>().clip = new AudioClip { name = name };
	}

	// wait SECONDS, press/hold/release KEY, axis NAME VALUE, goto NAME, at X Y Z
	public static void command(string line) {
		// A blank line leaves no w[0], and the IndexOutOfRangeException reaches the catch below
		// like any other bad command.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w[0]) {
				case "wait":
					// Runs at most one second at a time and prints the splash alpha after each
					// chunk: wait 2.5 runs 1, 1 and 0.5 seconds, which Engine.run rounds to 50, 50
					// and 25 frames. Zero or negative seconds run nothing.
					for (float t = num(w[1]); t > 0 && !Engine.quit; t--) {
						Engine.run(Math.Min(t, 1));
						var splash = GameObject.Find("splash");
						if (splash) Console.WriteLine("splash alpha " + splash.GetComponent<Renderer>().material.color.a.ToString("0.00"));
					}
					break;
				case "press": Input.press(Enum.Parse<KeyCode>(w[1])); break;
				case "hold": Input.hold(Enum.Parse<KeyCode>(w[1])); break;
				case "release": Input.release(Enum.Parse<KeyCode>(w[1])); break;
				case "axis": Input.set_axis(w[1], num(w[2])); break;
				case "goto": // the camera one unit before the object, level with it
					var cam = Camera.main.transform;
					// Moves the body so that the camera ends one unit before the target on the −z
					// side: for the mailbox at (15, 1, 10) and a camera offset of (0, 2, 0), the
					// body goes to (15, −1, 9) and the camera to (15, 1, 9).
					cam.parent.position = GameObject.Find(w[1]).transform.position - new Vector3(0, 0, 1) - cam.localPosition;
					break;
				// This places the body, not the camera: "at 15 -1 0" puts the camera at (15, 1,
				// 0).
				case "at": Camera.main.transform.parent.position = new Vector3(num(w[1]), num(w[2]), num(w[3])); break;
				default: throw new ArgumentException();
			}
		} catch (Exception) {
			// Any exception ends the command here, including one that escapes the frames of a
			// wait; reading then goes on with the next line.
			Console.WriteLine("unknown command or name, skipped: " + line);
		}
	}

	static float num(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
}
