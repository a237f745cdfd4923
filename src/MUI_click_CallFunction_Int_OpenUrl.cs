/*
 * Click goes through Call, which sends functionToCall with the int param to objectToCall when a
 * target is set and the name is not empty. Down does nothing; MUI_Set* messages replace target,
 * name or param.
 */
using UnityEngine;

public class MUI_click_CallFunction_Int_OpenUrl:MonoBehaviour {
	public GameObject objectToCall = null;
	public string functionToCall;
	public int param=0;
	
    void Down() {
    }
	void Click() {
		Call();
	}
	void Call(){
		if ( objectToCall && functionToCall!=string.Empty ) {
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
