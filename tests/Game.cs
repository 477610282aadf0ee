// Test helpers: load the example's levels on the stand-in, type as on its standard input, and read
// what the game printed.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game {
	static StringWriter output;
	static Game() { Levels.register(); }

	public static void load(string level) {
		PhotonNetwork.Disconnect();
		Engine.quit = false;
		Console.SetOut(output = new StringWriter());
		Engine.load(level);
	}
	// the networked level, until this client's character is in the room
	public static void join() {
		load("scene_snow");
		Engine.run(0.1f);
	}
	public static void type(params string[] lines) {
		foreach (var line in lines) Levels.command(line);
	}
	// what was printed since the last call
	public static string printed() {
		var text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}
	public static GameObject player { get { return Camera.main.transform.parent.gameObject; } }
	public static bool can_control { get { return player.GetComponent<CharacterMotor>().canControl; } }
	public static Color overlay { get { return Camera.main.transform.Find("fx_camera/fx_black").renderer.material.color; } }
	// another player's copy of this client's character, at the origin, given the pose this client sends
	public static scr_network_character remote_copy() {
		var owner = player.GetComponent<scr_network_character>();
		var copy = PhotonNetwork.Instantiate("playerprefab", Vector3.zero, Quaternion.identity, 0).GetComponent<scr_network_character>();
		copy.photonView.isMine = false;
		var stream = new PhotonStream(true);
		owner.OnPhotonSerializeView(stream, null);
		stream.isWriting = false;
		copy.OnPhotonSerializeView(stream, null);
		return copy;
	}
	public static T find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}

// records the messages that the scripts send to an object
public class Receiver : MonoBehaviour {
	public List<string> got = new List<string>();
	public void Dialog() { got.Add("Dialog"); }
	public void ZeroCube() { got.Add("ZeroCube"); }
	public void BlueCube() { got.Add("BlueCube"); }
}
