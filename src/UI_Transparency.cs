/*
 * Sets the global shader button alpha to 0.8 whenever enabled.
 */
using UnityEngine;


public class UI_Transparency : MonoBehaviour {

	void OnEnable(){
		Shader.SetGlobalFloat("_buttonAlpha",0.8f);
	}
}
