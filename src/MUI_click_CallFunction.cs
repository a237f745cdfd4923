/*
 * On Click, sends functionToCall to objectToCall without an argument, or logs an error when no
 * target is set.
 */
using UnityEngine;

public class MUI_click_CallFunction : MonoBehaviour {
	public GameObject objectToCall = null;
	public string functionToCall;

	void Click() {
		if ( objectToCall ) {
			objectToCall.SendMessage( functionToCall );
		}
		else {
			Debug.LogError( name + " - MUI:  no object to call" );
		}
	}
}
