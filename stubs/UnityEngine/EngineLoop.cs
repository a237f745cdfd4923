// Stand-in for the Unity engine's player loop: the host's part, which runs frames.
using System.Collections.Generic;

namespace UnityEngine {
	public static class EngineLoop {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static string sceneToLoad;
		// Answers of outside services, delivered at the start of the next frame.
		internal static readonly List<System.Action> nextFrame = new List<System.Action>();

		// What the game logged (errors start with "Error: ").
		public static readonly List<string> Logged = new List<string>();
		// The name of the scene last loaded.
		public static string SceneName { get; private set; }

		// Runs one frame: Start for components not yet started, Update, coroutines, LateUpdate, then destroys and the scene load.
		public static void Frame(float deltaTime) {
			Time.frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += deltaTime;
			Input.BeginFrame();
			System.Action[] answers = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (System.Action a in answers) a();
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && Live(mb)) { mb.started = true; mb.Call("Start"); }
			foreach (MonoBehaviour mb in live) if (mb.started && Live(mb)) mb.Call("Update");
			foreach (MonoBehaviour mb in Behaviours())
				foreach (Coroutine c in mb.coroutines.ToArray())
					if (Live(mb) && c.Ready) c.Step();
			foreach (MonoBehaviour mb in live) if (mb.started && Live(mb)) mb.Call("LateUpdate");
			Input.EndFrame();
			DestroyQueued();
			if (sceneToLoad != null) LoadScene();
		}

		static bool Live(MonoBehaviour mb) { return mb && mb.gameObject && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && c) list.Add((MonoBehaviour)c);
			return list;
		}

		static void DestroyQueued() {
			Object[] queue = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in queue) {
				if (!o) continue;
				GameObject go = o as GameObject;
				Component c = o as Component;
				if (go) DestroyTree(go, true);
				else if (c) {
					if (c is MonoBehaviour && c.gameObject.activeInHierarchy) ((MonoBehaviour)c).Call("OnDisable");
					if (c is MonoBehaviour) ((MonoBehaviour)c).Call("OnDestroy");
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				} else o.destroyed = true;
			}
		}

		static void DestroyTree(GameObject go, bool top) {
			if (top && go.activeInHierarchy) go.ActivationChanged(false);
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject, false);
			if (top && go.transform.parent) go.transform.parent.children.Remove(go.transform);
			foreach (Component c in go.components) {
				if (c is MonoBehaviour && c) ((MonoBehaviour)c).Call("OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		// The host's: loads a scene at once, outside a frame.
		public static void HostLoadScene(string name) {
			sceneToLoad = name;
			DestroyQueued();
			LoadScene();
		}

		static void LoadScene() {
			SceneName = sceneToLoad;
			sceneToLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go && !go.transform.parent && !go.keepOnLoad) DestroyTree(go, true);
			Debug.Log("Loaded scene " + SceneName);
		}
	}
}
