using UnityEngine;

/// <summary>
/// The mission of the scene: its forest, terrain materials, enemy, the side holding the town bridge.
/// The statics read the component placed in the scene.
/// </summary>
public class MissionGenerator : MonoBehaviour {
	/// Gold that a premium mission, or a mission in premium mode, pays.
	public static int premiumGoldReward = 5;
	/// Scales the chance that town AA guns stay (RandomDelete).
	public static float townAADeleteMul = 1;
	public static eNation enemyNation;

	public GameObject forest;
	/// One per terrain submesh.
	public Material[] materials;
	public eNation enemy = eNation.ger;
	public eParty townBridgeParty = eParty.enemy;
	public bool ourBaseMission;

	static MissionGenerator instance;

	void Awake() {
		instance = this;
		enemyNation = enemy;
		StartCounts();
	}

	/// At a scene's start the objectives still standing are the totals, and the forest is empty.
	public static void StartCounts() {
		Factory.max = Factory.count;
		TrainSetup.maxCars = TrainSetup.currentCars;
		ConvoySetup.maxCars = ConvoySetup.currentCars;
		ForestGenerator.trees.Clear();
	}

	public static int GetPremiumMissionOrModeGoldReward() {
		return premiumGoldReward;
	}

	public static GameObject forestPrefab {
		get { return instance.forest; }
	}

	public static Material[] GetMissionMaterials() {
		return instance.materials;
	}

	public static eParty GetTownBridgeParty() {
		return instance.townBridgeParty;
	}

	public static bool IsOurBaseMission() {
		return instance.ourBaseMission;
	}
}
