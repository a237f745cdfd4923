/*
 * On Click, sends functionToCall with the Vector3 param to objectToCall when a target is set and
 * the name is not empty. MUI_Set* messages replace target, name or param.
 */
using UnityEngine;

public class MUI_click_CallFunction_V3 : MonoBehaviour {
	public GameObject objectToCall = null;
	public string functionToCall;
	public Vector3 param;
	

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
	void MUI_SetParam(Vector3 p){
		param=p;
	}
}
