/*
 * On Click, sends functionToCall to objectToCall with the GameObject param, which may be null. The
 * Set* messages replace target, name or param at runtime.
 */
using UnityEngine;

public class MUI_click_CallFunction_Object : MonoBehaviour {
	public GameObject objectToCall = null;
	public string functionToCall;
	public GameObject param = null;
	
	void SetObjectToCall( GameObject obj ) {
		objectToCall = obj;
	}
	void SetFunctionToCall( string fun ) {
		functionToCall = fun;
	}
	void SetParam( GameObject val ) {
		param = val;
	}
	
	void Click() {
		if ( objectToCall ) {
			objectToCall.SendMessage( functionToCall, param );
		}
	}
}
