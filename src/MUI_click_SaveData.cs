/*
 * Saves MUI_data when a Click message arrives.
 */
using UnityEngine;

public class MUI_click_SaveData : MonoBehaviour {
	
	void Click(){
		MUI_data.Save();
	}
}
