/*
 * Flips the MUI_data flag for stateNum on each Click message and shows it with the renderer's
 * initial material (on) or materialOff. It then passes the new value to an optional target via
 * SendMessage.
 */
using UnityEngine;

public class MUI_Checkbox : MonoBehaviour {
	public eCheck stateNum;
	
	public GameObject objectToCall = null;
	public string functionToCall;

    public Material materialOff = null;
    private Material materialOn = null;


    Renderer r;
	void Awake () {
		r=GetComponent< Renderer >();
	}

    void OnEnable() {
        // OnEnable runs before Start on first enable, while materialOn is still null.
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
        if ( MUI_data.Get( stateNum ) ) {
            r.material = materialOn;
        }
        else {
            r.material = materialOff;
        }
    }
    void Click() {
        MUI_data.Switch( stateNum );
        ChangeMaterial();
		if ( objectToCall ) {
			objectToCall.SendMessage( functionToCall, MUI_data.Get( stateNum ) );
		}
	}
}
