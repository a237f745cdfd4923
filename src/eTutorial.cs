/// Tutorial steps, numbered as Tutorial.GetStep() counts them.
public enum eTutorial {
	trainPilot = 54,
	buyUpgrade = 55,
	recruitPilot = 57,
	finished = 100,
}
