/*
 * Click switches the MUI_data flag for stateNum only while it equals invert, so repeated clicks
 * leave it at !invert. The renderer shows materialOn in that state and materialOff otherwise.
 */
using UnityEngine;

public class MUI_CheckboxOn : MonoBehaviour {
	public eCheck stateNum;
	
	public GameObject objectToCall = null;
	public string functionToCall;
    public Material materialOff = null;

	public bool invert=false;

	Renderer r;
	
    private Material materialOn = null;
	

	void Awake () {
		r=GetComponent< Renderer >();
	}

    void OnEnable() {
        if ( materialOn ) {
            ChangeMaterial();
        }
    }

	// Use this for initialization
	void Start () {
		materialOn = r.material;
		ChangeMaterial();
    }

    void ChangeMaterial() {
        // e.g. with invert true, a false flag gives false != true, which is true, so materialOn is
        // shown.
        if ( MUI_data.Get( stateNum ) != invert ) {
            r.material = materialOn;
        }
        else {
            r.material = materialOff;
        }
    }
    void Click() {
        if ( MUI_data.Get( stateNum ) == invert ) {
            MUI_data.Switch( stateNum );
        }
        ChangeMaterial();
		if ( objectToCall ) {
			objectToCall.SendMessage( functionToCall, MUI_data.Get( stateNum ) );
		}

	}
}
