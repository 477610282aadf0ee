// Test helper: loads the example's levels on the stand-in and captures what the game prints.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game {
	public static StringWriter output;
	static Game() { Levels.register(); }

	public static void load(string level) {
		PhotonNetwork.Disconnect();
		Engine.quit = false;
		Console.SetOut(output = new StringWriter());
		Engine.load(level);
	}
	// typed as on the example's standard input
	public static void type(params string[] lines) {
		foreach (var line in lines) Levels.command(line);
	}
	public static GameObject player { get { return Camera.main.transform.parent.gameObject; } }
	public static T find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static Color overlay { get { return Camera.main.transform.Find("fx_camera/fx_black").renderer.material.color; } }
}
