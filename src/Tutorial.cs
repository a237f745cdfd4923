using UnityEngine;

/// The tutorial's step, kept in the player's save. Step 100 and on is the game after the tutorial.
public static class Tutorial {
	public static int GetStep() {
		return PlayerPrefs.GetInt("tutorialStep");
	}

	public static void StepFinished() {
		PlayerPrefs.SetInt("tutorialStep", GetStep() + 1);
	}

	public static bool IsFinished() {
		return GetStep() >= (int)eTutorial.finished;
	}

	/// The whole planes shop opens once the tutorial is over.
	public static bool ShowPlanesShop() {
		return IsFinished();
	}
}
