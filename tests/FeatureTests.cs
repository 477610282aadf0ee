// One test for each thing the game does, through the scripts as the example's levels join them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FeatureTests {
	[Fact]
	public void splash_fades_in_holds_then_loads_scene_snow() {
		Game.load("splash");
		var material = Game.find<Renderer>("splash").material;
		// Engine.run(1) is 50 frames of 0.02 s; the three runs total 7.8 s, and the load shows up
		// only in the last run.
		Engine.run(1);
		Assert.Equal(0.15f, material.color.a, 3);
		Engine.run(6.5f);
		Assert.Equal(1, material.color.a);
		Assert.DoesNotContain("scene_snow", Game.printed());
		Engine.run(0.3f);
		// A level asked for with Application.LoadLevel is loaded at the end of that same frame in
		// Engine.frame, which prints this line.
		Assert.Contains("level loaded: scene_snow", Game.printed());
	}

	[Fact]
	public void match_maker_dials_creates_a_room_and_places_one_character() {
		Game.load("scene_snow");
		// One frame: the answer to the connect request is queued and runs only at the start of a
		// later frame.
		Engine.run(0.02f);
		Assert.Contains("photon: connecting, version 1.0", Game.printed());
		Assert.Contains("text2: Dialing...", Engine.screen);
		Assert.Contains("Logo: Composition 37", Engine.screen);
		// Each Photon answer runs at the start of a frame after its request, so requests made one
		// after another need a frame each; these five frames cover the join.
		Engine.run(0.1f);
		var room = PhotonNetwork.room;
		Assert.True(room.visible && room.open && room.maxPlayers == 20);
		var maker = Game.find<scr_random_match_maker>("logic");
		Assert.Equal(1, maker.number_of_players);
		Assert.Single(Game.printed().Split('\n'), line => line == "Gotcha!");
		// The spawn points are the eight that scene_snow places at x = 0, 5, …, 35.
		Assert.Contains(maker.portals, p => p.position.Equals(Game.player.transform.position));
		Assert.DoesNotContain(Engine.screen, s => s.StartsWith("Logo") || s.StartsWith("text2: Successful"));
	}

	[Fact]
	public void hud_shows_the_connection_state_and_the_player_count() {
		Game.load("scene_snow");
		Engine.run(0.02f);
		Assert.Contains("Connecting", Engine.screen);
		Assert.Contains("text2: Players: 0/6", Engine.screen);
		Engine.run(0.1f);
		Assert.Contains("Joined", Engine.screen);
		Assert.Contains("text2: Players: 1/6", Engine.screen);
	}

	[Fact]
	public void monster_is_spawned_at_the_origin_once_in_a_room() {
		Game.load("scene_snow");
		Assert.Null(GameObject.Find("monsterprefab"));
		Engine.run(0.1f);
		var monster = GameObject.Find("monsterprefab");
		Assert.Equal(Vector3.zero, monster.transform.position);
		// PhotonNetwork.Instantiate hands out view IDs from 1001 upward; a view made any other way
		// keeps 0.
		Assert.NotEqual(0, monster.GetComponent<PhotonView>().viewID);
	}

	[Fact]
	public void networked_player_is_named_finds_spawn_points_syncs_its_pose_and_steps() {
		Game.join();
		var owner = Game.player.GetComponent<scr_network_character>();
		Assert.Equal("playerprefab" + owner.photonView.viewID, owner.name);
		Assert.All(owner.portals, p => Assert.StartsWith("_spawn_point", p.name));
		owner.transform.position = new Vector3(3, 0, 4);
		owner.transform.rotation = new Quaternion(0, 1, 0, 0);
		var copy = Game.remote_copy();
		Engine.run(0.1f);
		// After five frames the copy is expected between 1 and 4 units from the owner: on its way,
		// but not there yet.
		Assert.InRange(Vector3.Distance(copy.transform.position, owner.transform.position), 1, 4);
		var controller = owner.GetComponent<CharacterController>();
		controller.isGrounded = true;
		controller.velocity = new Vector3(1, 0, 0);
		// After 100 more frames, copy and owner must match to three decimals.
		Engine.run(2);
		Assert.Equal(0, Vector3.Distance(copy.transform.position, owner.transform.position), 3);
		Assert.Equal(1, copy.transform.rotation.y, 3);
		Assert.Equal(0, Game.overlay.a);
		Assert.Contains("sound: " + owner.name + " plays step", Game.printed());
	}

	[Fact]
	public void crosshair_names_in_range_info_objects_and_their_story_while_the_right_button_is_held() {
		Game.join();
		var character = Game.player.GetComponent<scr_network_character>();
		look("mailbox", () => character.g_info, () => character.story);
		Game.load("scene");
		var player = Game.player.GetComponent<scr_player>();
		look("car_true", () => player.g_info, () => player.story);
	}

	static void look(string name, Func<string> g_info, Func<string> story) {
		Game.type("goto " + name, "hold Mouse1", "wait 0.02");
		Assert.Equal(name, g_info());
		Assert.Equal("The story of the " + name + ".", story());
		Assert.Contains("[cursor]", Engine.screen);
		Game.type("release Mouse1", "wait 0.02");
		Assert.Equal(name, g_info());
		Assert.Equal("", story());
		// The camera goes to (15, 1, 0); its ray meets the mailbox at (15, 1, 10) 9.5 units away,
		// beyond the obj_range of 3 that info sets.
		Game.type("at 15 -1 0", "hold Mouse1", "wait 0.02", "release Mouse1");
		Assert.Equal("", g_info() + story());
		Assert.DoesNotContain("[cursor]", Engine.screen);
	}

	[Fact]
	public void phone_caller_rings_the_others_and_hangs_up_for_all() {
		Game.join();
		var phone = Game.find<scr_phone>("phone");
		var look = (Behaviour)Game.player.GetComponent("MouseLook");
		// wait 0.3 is 15 frames. PhotonView.RPC prints the "sent to the other players" line for
		// Others targets.
		Game.type("goto phone", "press Mouse0", "wait 0.3");
		var printed = Game.printed();
		Assert.Contains("photon: rpc rpc_Ring sent to the other players", printed);
		Assert.Contains("sound: snd_beep plays", printed);
		Assert.Equal("call", phone.phn_state);
		Assert.False(Game.can_control || look.enabled);
		Assert.Equal(1, Game.overlay.a);
		Game.type("press Mouse1", "wait 0.3");
		Assert.Equal("normal", phone.phn_state);
		Assert.True(Game.can_control && look.enabled);
		Assert.Equal(0, Game.overlay.a);
		phone.SetPlayer(Game.player.transform);
		Assert.Same(Game.player.GetComponent<PhotonView>(), phone.player_st_net);
	}

	[Fact]
	public void doorknob_finishes_bed_lifts_and_things_send_dialog_in_the_networked_level() {
		Game.join();
		var core = GameObject.Find("_level_core").AddComponent<Receiver>();
		Game.type("goto doorknob");
		var copy = Game.remote_copy(); // another player's copy, at this player's door
		copy.transform.position = Game.player.transform.position;
		Game.type("press Mouse0", "wait 0.3");
		Assert.False(copy.session_finished || copy.no_cursor);
		Assert.Contains("Logo: Game session finished", Engine.screen);
		Assert.Contains("sound: open plays open", Game.printed());
		Assert.False(Game.can_control);
		Game.type("goto bed1", "press Mouse0", "wait 0.02");
		Assert.Equal(new Color(0, 0, 0.35f, 0), RenderSettings.ambientLight);
		Assert.Equal(50, Game.player.transform.position.y);
		Assert.Equal(new[] { "ZeroCube", "BlueCube" }, core.got);
		foreach (var name in new[] { "mailbox", "car_untrue", "car_true" }) {
			var receiver = GameObject.Find(name).AddComponent<Receiver>();
			Game.type("goto " + name, "press Mouse0", "wait 0.02");
			Assert.Equal(new[] { "Dialog" }, receiver.got);
		}
	}

	[Fact]
	public void single_player_fades_in_and_the_green_door_ends_the_session_in_white() {
		Game.load("scene");
		Engine.run(0.02f);
		Assert.True(Screen.lockCursor);
		// body creates the overlay with alpha 1; after one frame it is expected to have faded only
		// slightly.
		Assert.InRange(Game.overlay.a, 0.99f, 1);
		Engine.run(5);
		Assert.Equal(0, Game.overlay.a);
		Game.type("goto door_green", "press Mouse0", "wait 1.1");
		Assert.Contains("sound: sound_open plays sound_open", Game.printed());
		Assert.False(Game.can_control);
		Assert.Equal(Color.white, Game.overlay);
		Assert.Contains("SessWhite: Game Session\nfinished", Engine.screen);
		Assert.False(Screen.lockCursor);
		Game.type("press Escape", "wait 0.02");
		// Only Application.Quit sets Engine.quit.
		Assert.True(Engine.quit);
	}

	[Fact]
	public void head_bob_follows_the_axes_and_rests_at_the_midpoint() {
		Game.load("scene");
		var camera = Camera.main.transform;
		Game.type("axis Vertical 0.5", "wait 0.1");
		// The expected height is the camera's resting local height of 2 that body gives it, plus
		// sin(4 × 0.18) scaled by 0.2 and by the 0.5 axis value, after five frames.
		Assert.Equal(2 + Mathf.Sin(4 * 0.18f) * 0.2f * 0.5f, camera.localPosition.y, 4);
		Game.type("axis Horizontal 1", "wait 0.02");
		// One frame more gives sin(5 × 0.18); with Vertical at 0.5 and Horizontal at 1, the
		// expected factor is 1, not 1.5.
		Assert.Equal(2 + Mathf.Sin(5 * 0.18f) * 0.2f, camera.localPosition.y, 4);
		Game.type("axis Vertical 0", "axis Horizontal 0", "wait 0.02");
		Assert.Equal(2, camera.localPosition.y);
	}

	[Fact]
	public void footsteps_play_a_step_clip_each_step_length_while_grounded_and_moving() {
		Game.load("scene");
		var controller = Game.player.GetComponent<CharacterController>();
		controller.isGrounded = true;
		Engine.run(1);
		Assert.DoesNotContain("plays step", Game.printed());
		controller.velocity = new Vector3(0, 0, 0.5f);
		Engine.run(1);
		// Splitting on the text gives one piece more than there are matches. The clips are step1
		// to step3, so this counts every step over 50 frames.
		Assert.InRange(Game.printed().Split("sound: player plays step").Length - 1, 3, 4);
		controller.velocity = new Vector3(0, 0, 0.2f);
		Engine.run(1);
		Assert.DoesNotContain("plays step", Game.printed());
	}

	[Fact]
	public void rain_drops_burst_particles_and_spawns_explosions_where_they_were() {
		Game.load("scene");
		var emitter = Game.find<ParticleEmitter>("rain");
		Engine.run(0.02f);
		// The particles were made with energies 5, 20 and 8; after one frame the 20 is gone and
		// the other two keep their order.
		Assert.Equal(new float[] { 5, 8 }, emitter.particles.Select(p => p.energy));
		// Object.Instantiate appends "(Clone)". The clone is expected at (1, 5, 1), the position
		// of the particle that went.
		Assert.Equal(new Vector3(1, 5, 1), GameObject.Find("explosion(Clone)").transform.position);
	}

	[Fact]
	public void animations_play_at_their_speeds() {
		Game.join();
		// AnimationState starts at speed 1, so these values come from a change made after the
		// levels were built.
		Assert.Equal(0.2f, Game.find<Animation>("tree")["Take 0010"].speed);
		Assert.Equal(0.8f, Game.find<Animation>("monsterprefab")["walk"].speed);
	}

	[Fact]
	public void camera_clears_to_the_fog_colour() {
		// RenderSettings is static and Engine.load leaves it alone, so a colour set before loading
		// is still there afterwards, and it stays for the tests that run later.
		RenderSettings.fogColor = new Color(0.5f, 0.6f, 0.7f, 1);
		Game.load("scene");
		Engine.run(0.02f);
		Assert.Equal(RenderSettings.fogColor, Camera.main.backgroundColor);
	}

	[Fact]
	public void grass_shadow_offset_jumps_at_a_new_random_speed_each_frame() {
		Game.load("scene");
		var material = Game.find<Renderer>("grass").material;
		var speeds = new HashSet<float>();
		for (int i = 0; i < 10; i++) {
			Engine.run(0.02f);
			var offset = material.mainTextureOffset;
			Assert.Equal(offset.x, offset.y);
			// Dividing by Time.time turns each offset into a speed; Time.time is static and keeps
			// growing across loads.
			Assert.InRange(offset.x / Time.time, -0.5f, 0.5f);
			speeds.Add(offset.x / Time.time);
		}
		Assert.True(speeds.Count > 5);
	}

	[Fact]
	public void vignette_goes_from_color1_to_color2_and_back() {
		Game.load("scene");
		var material = Game.find<Renderer>("vignette").material;
		Engine.run(0.02f);
		var start = material.color;
		Engine.run(3);
		// After 3 s, red and blue have turned into 1 minus their start values; after 6 s they are
		// back, and red plus blue stays 1.
		Assert.Equal(1 - start.r, material.color.r, 2);
		Assert.Equal(1 - start.b, material.color.b, 2);
		Engine.run(3);
		Assert.Equal(start.r, material.color.r, 2);
		Assert.Equal(1, material.color.r + material.color.b, 2);
	}
}
