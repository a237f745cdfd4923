/*
 * On Click, opens url through OpenUrl.Open unless it is empty; SetUrl replaces it.
 */
using UnityEngine;

public class MUI_click_OpenUrl : MonoBehaviour {
	public string url = "https://play.google.com/store/apps/developer?id=Sample+Studio";

	void Click() {
		if ( url != string.Empty ) {
			OpenUrl.Open( url );
		}
	}
	void SetUrl( string val ) {
		url = val;
	}
}
