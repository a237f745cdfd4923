/*
 * On Click, sends functionToCall to objectToCall with the string param, which is empty by default.
 * The Set* messages replace target, name or param at runtime.
 */
using UnityEngine;

public class MUI_click_CallFunction_String : MonoBehaviour {
	public GameObject objectToCall = null;
	public string functionToCall;
	public string param = string.Empty;
	
	void SetObjectToCall( GameObject obj ) {
		objectToCall = obj;
	}
	void SetFunctionToCall( string fun ) {
		functionToCall = fun;
	}
	void SetParam( string val ) {
		param = val;
	}
	
	void Click() {
		if ( objectToCall ) {
			objectToCall.SendMessage( functionToCall, param );
		}
	}
}
