// The start: plays the host's part. It builds the startup scene in code, runs frames until the game loads "menu",
// and prints what the game logged on the way.
using System;
using UnityEngine;

public static class Program {
	// The startup scene: the objects that the scene holds for the classes StartApplication calls.
	public static StartApplication BuildStartupScene() {
		GameObject app = new GameObject("StartApplication");
		GameObject loading = new GameObject("LoadingText");
		loading.AddComponent<TextMesh>().text = "Loading...";
		loading.transform.parent = app.transform;
		GameObject steam = new GameObject("SteamNotInitializedWindow");
		steam.SetActive(false);
		new GameObject("IAPManager").AddComponent<IAPManager>();
		StartApplication start = app.AddComponent<StartApplication>();
		start.loadingText = loading;
		start.steamNotInitializedWindow = steam;
		return start;
	}

	// Runs frames of 1/30 s until a scene is loaded; returns its name, or null after maxFrames.
	public static string RunUntilSceneLoad(int maxFrames) {
		string before = EngineLoop.SceneName;
		for (int i = 0; i < maxFrames; i++) {
			EngineLoop.Frame(1f / 30f);
			if (EngineLoop.SceneName != before) return EngineLoop.SceneName;
		}
		return null;
	}

	public static int Main() {
		BuildStartupScene();
		string scene = RunUntilSceneLoad(300);
		foreach (string line in EngineLoop.Logged) Console.WriteLine(line);
		Console.WriteLine(scene == null ? "No scene was loaded." : "Frame " + Time.frameCount + ": scene '" + scene + "' loaded.");
		return scene == "menu" ? 0 : 1;
	}
}
