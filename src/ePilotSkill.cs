/// Pilot skills, 0-3 (indexes of Pilot.skills; translation keys tSkill_n).
public enum ePilotSkill {
	fighterPilot,
	bomberPilot,
	gunner,
	bombardier,
}
