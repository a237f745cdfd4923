/*
 * A placeholder that spawns a town vehicle for whichever side holds the town bridge, then removes
 * itself. After waiting a few frames, it picks an enemy-nation or player-nation prefab of the
 * given type. It places the prefab at its own pose, sends it party and objective messages, and can
 * attach a factory and a track-following component.
 */
using UnityEngine;
using System.Collections;

public class TownVehicle : MonoBehaviour {

	public eqType type;
	public Track track;
	public bool addFactory;

	public void Start() {
		StartCoroutine(StartYielded());
	}

	public IEnumerator StartYielded() {
		yield return null;
		// wait until mission generator finish
		yield return null;
		yield return null;
		eParty party = MissionGenerator.GetTownBridgeParty();
		// If no side holds the bridge, no vehicle is made and only the placeholder is removed.
		if (party == eParty.none) {
			Destroy(gameObject);
			yield break;
		}
		GameObject prefab;
		if (party == eParty.enemy) {
			prefab = ArmyManager.Get(MissionGenerator.enemyNation, type);
		} else {
			prefab = ArmyManager.Get((eNation)Player.GetNation(), type);
			party = eParty.friend; // don't add to town vehicles as not enemy
		}
		// If the army has no prefab for this type, nothing spawns, but the placeholder is still
		// destroyed below.
		if (prefab != null) {
			GameObject obj = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
			obj.SendMessage("SetParty", party);
			obj.SendMessage("SetObjective", addFactory);
			if (addFactory) {
				obj.AddComponent<Factory>();
			}
			// Both messages may go unhandled without error, unlike SetParty and SetObjective,
			// which the prefab is expected to receive.
			obj.SendMessage("DestroyRoadVechicle", SendMessageOptions.DontRequireReceiver);
			obj.SendMessage("RestorePositionOnMission", SendMessageOptions.DontRequireReceiver);
			// Check whenever it is a tank and should move on a track.
			if (track != null) {
				TrackVehicle tv = obj.AddComponent<TrackVehicle>();
				tv.track = track;
			}
		}
		Destroy(gameObject);
	}
}
