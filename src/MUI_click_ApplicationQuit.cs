/*
 * Quits the application when a Click message arrives.
 */
using UnityEngine;

public class MUI_click_ApplicationQuit : MonoBehaviour {
	void Click(){
		Application.Quit();
	}
}
