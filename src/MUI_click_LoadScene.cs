/*
 * On Click, loads the scene named sceneName unless the name is empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MUI_click_LoadScene : MonoBehaviour {
	public string sceneName=string.Empty;

	void Click() {
		if ( sceneName != string.Empty ) {
			SceneManager.LoadScene( sceneName );
		}
	}
}
