/*
 * On Click, sends functionToCall with the int param to objectToCall when a target is set and the
 * name is not empty. The MUI_Set* messages replace any of the three.
 */
using UnityEngine;

public class MUI_click_CallFunction_Int : MonoBehaviour {
	public GameObject objectToCall = null;
	public string functionToCall;
	public int param=0;
	

	void Click() {
		if ( objectToCall && functionToCall!=string.Empty) {
			objectToCall.SendMessage( functionToCall, param );
		}
		
	}
	
	void MUI_SetGameObject(GameObject go){
		objectToCall=go;
	}
	void MUI_SetFunction(string fun){
		functionToCall=fun;
	}
	void MUI_SetParam(int p){
		param=p;
	}
}
