/*
 * One frame after Start, if showRightSide is checked, it mirrors each listed transform and its
 * direct children across x and refreshes any shortcut text below them.
 */
using UnityEngine;
using System.Collections;

public class SwitchInterfaceSides : MonoBehaviour {
	public Transform[] tran;

	public IEnumerator Start () {
		yield return null;
		if(MUI_data.Get(eCheck.showRightSide)){
			SwitchSides();
		}
	}

	public void SwitchSides(){
		foreach(var t in tran){
			var pos = t.localPosition;
			pos.x *= -1;
			t.localPosition = pos;
			foreach(Transform c in t){
				pos = c.localPosition;
				pos.x *= -1;
				c.localPosition = pos;
			}
			var ct = t.gameObject.GetComponentInChildren<ControllerShortcutText>();
			if(ct!=null) ct.UpdateText();
		}
	}
}
