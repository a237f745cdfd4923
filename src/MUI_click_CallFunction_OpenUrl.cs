/*
 * Click goes through Call, which sends functionToCall without an argument to objectToCall, or logs
 * an error when none is set; Down does nothing.
 */
using UnityEngine;

public class MUI_click_CallFunction_OpenUrl:MonoBehaviour {
	public GameObject objectToCall = null;
	public string functionToCall;
	
    void Down() {
    }
	void Click() {
		Call();
	}
	void Call(){
		if ( objectToCall ) {
			objectToCall.SendMessage( functionToCall );
		}
		else {
			Debug.LogError( name + " - MUI:  no object to call" );
		}
	}
}
