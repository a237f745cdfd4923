/*
 * On Click, sends functionToCall to objectToCall with this object's name as the argument.
 */
using UnityEngine;

public class MUI_click_CallFunction_SelfName : MonoBehaviour {
	public GameObject objectToCall = null;
	public string functionToCall;

	void Click() {
		if ( objectToCall ) {
			objectToCall.SendMessage( functionToCall, name );
		}
	}
}
