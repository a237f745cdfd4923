/*
 * When enabled, finishes the tutorial step it names, but only if that step is the current one.
 */
using UnityEngine;

public class TutorialFinishStep : MonoBehaviour {
	public eTutorial step;
	public void OnEnable() {
		Debug.Log("TutorialFinishStep " + step + "  actualStep: " + Tutorial.GetStep());
		if (Tutorial.GetStep() == (int)step) {
			Tutorial.StepFinished();
		}
	}

}
