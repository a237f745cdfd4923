using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The radio: queues messages and plays them one after another (a component of the scene plays them).
/// A message is not queued again within repeatDelay seconds of the last time, unless ResetDelay clears it.
/// </summary>
public class Radio : MonoBehaviour {
	public static float repeatDelay = 5;
	/// How long one message plays.
	public float messageLength = 2;

	static RadioList queue = new RadioList();
	static Dictionary<string, float> lastQueued = new Dictionary<string, float>();
	static float playingUntil;

	public static void Message(eRadio message) {
		MessageBase(message.ToString());
	}

	public static void MessageBase(string id) {
		float last;
		if (lastQueued.TryGetValue(id, out last) && Time.time < last + repeatDelay)
			return;
		lastQueued[id] = Time.time;
		queue.AddDifferent(id);
	}

	public static void Stop() {
		queue.Clear();
		playingUntil = 0;
	}

	public static void ResetDelay(eRadio message) {
		lastQueued.Remove(message.ToString());
	}

	void Update() {
		if (Time.time < playingUntil || queue.Empty())
			return;
		Debug.Log("Radio: " + queue.Get());
		playingUntil = Time.time + messageLength;
	}
}
