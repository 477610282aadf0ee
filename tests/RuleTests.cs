// The rules and branches that the features rest on.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads a level through Game, drives it with typed lines or engine runs, and checks
/// screen text, printed output or object state; the assembly attribute in Game.cs makes the tests
/// run one at a time because they share static state.
/// </summary>
public class RuleTests {
	[Fact]
	public void after_a_disconnect_the_status_asks_for_r_and_r_dials_again() {
		Game.load("scene_snow");
		Engine.run(0.02f);
		PhotonNetwork.Disconnect();
		// The second run gives the status text time to change after the disconnect.
		Engine.run(0.1f);
		Assert.Contains("text2: Disconnected. Press R to dial...", Engine.screen);
		// The short wait lets the key press be handled before the screen is read.
		Game.type("press R", "wait 0.02");
		Assert.Contains("text2: Dialing...", Engine.screen);
		Engine.run(0.1f);
		// Once dialing has had time to finish, this client is counted as the room's one player.
		Assert.Equal(1, Game.find<scr_random_match_maker>("logic").number_of_players);
	}

	[Fact]
	public void only_the_master_counts_a_leaving_player_down() {
		Game.join();
		var maker = Game.find<scr_random_match_maker>("logic");
		// A client that is not the master keeps its count when a player leaves.
		PhotonNetwork.isMasterClient = false;
		Engine.broadcast("OnPhotonPlayerDisconnected", new object());
		Assert.Equal(1, maker.number_of_players);
		PhotonNetwork.isMasterClient = true;
		Engine.broadcast("OnPhotonPlayerDisconnected", new object());
		Assert.Equal(0, maker.number_of_players);
	}

	[Fact]
	public void falling_respawns_before_a_won_call_and_goes_to_the_end_after_it() {
		Game.join();
		var maker = Game.find<scr_random_match_maker>("logic");
		// The character settles, then drops far below the level; the fall sends it back to a spawn
		// portal behind a nearly black overlay.
		Game.type("wait 0.3", "at 0 -30 0", "wait 0.02");
		Assert.Contains(maker.portals, p => p.position.Equals(Game.player.transform.position));
		Assert.True(Game.overlay.a > 0.8f);
		// With game_win set, the same fall leads to _end instead.
		Game.player.GetComponent<scr_network_character>().game_win = true;
		Game.type("at 0 -30 0", "wait 0.02");
		Assert.Equal(GameObject.Find("_end").transform.position, Game.player.transform.position);
	}

	[Fact]
	public void phone_callee_picks_up_wins_and_hangs_up_to_the_end() {
		Game.join();
		var phone = Game.find<scr_phone>("phone");
		// Calling the RPC method directly rings the phone as if another player had called.
		phone.rpc_Ring();
		Assert.Contains("sound: snd_ring plays", Game.printed());
		Game.type("goto phone", "press Mouse0", "wait 0.3");
		var printed = Game.printed();
		Assert.Contains("photon: rpc Ring sent to the other players", printed);
		Assert.Contains("sound: snd_pick_off plays", printed);
		Assert.Contains("sound: snd_ring stops", printed);
		Assert.Equal("callout", phone.phn_state);
		Assert.True(Game.player.GetComponent<scr_network_character>().game_win);
		Assert.False(Game.can_control);
		Game.type("press Mouse1", "wait 0.3");
		Assert.Contains("sound: off plays", Game.printed());
		Assert.Equal(GameObject.Find("_end").transform.position, Game.player.transform.position);
		Assert.True(Game.can_control);
		Assert.Equal(0, Game.overlay.a);
	}

	[Fact]
	public void quit_prompt_toggles_with_escape_and_f1_loads_the_menu_only_while_it_shows() {
		Game.load("scene");
		// Before the quit prompt shows, F1 loads nothing.
		Game.type("press F1", "wait 0.02");
		Assert.DoesNotContain("main_menu", Game.printed());
		Game.type("press Escape", "wait 0.02");
		Assert.Contains("text1: Are you sure you want to quit?\nF1  - quit\nEsc - return", Engine.screen);
		// A second Escape hides the prompt again, so F1 still loads nothing.
		Game.type("press Escape", "wait 0.02", "press F1", "wait 0.02");
		Assert.Empty(Engine.screen);
		Assert.DoesNotContain("main_menu", Game.printed());
		Game.type("press Escape", "wait 0.02", "press F1", "wait 0.02");
		Assert.Contains("level loaded: main_menu", Game.printed());
	}

	[Fact]
	public void blue_door_shows_the_end_text_only_once_opaque_and_r_reloads() {
		Game.load("scene");
		Engine.run(5);
		Game.type("goto door_blue", "press Mouse0", "wait 0.5");
		Assert.Empty(Engine.screen);
		// After 0.5 s the fade is not yet done; at 1.1 s in all, the overlay is opaque and the end
		// text shows.
		Game.type("wait 0.6");
		Assert.Equal(new Color(0, 0, 0, 1), Game.overlay);
		Assert.Contains("SessEnd: Game Session\nfinished", Engine.screen);
		// This clears the earlier output so that only the reload is checked.
		Game.printed();
		Game.type("press R", "wait 0.02");
		Assert.Contains("level loaded: scene", Game.printed());
	}
}
