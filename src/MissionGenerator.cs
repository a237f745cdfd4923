/// Builds the missions.
public static class MissionGenerator {
	/// Gold that a premium mission, or a mission in premium mode, pays.
	public static int premiumGoldReward = 5;

	public static int GetPremiumMissionOrModeGoldReward() {
		return premiumGoldReward;
	}
}
