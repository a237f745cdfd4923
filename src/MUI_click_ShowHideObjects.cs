/*
 * Click hides every objectToHide entry, then shows every objectToShow entry, so an object listed
 * in both ends up active.
 */
using UnityEngine;

public class MUI_click_ShowHideObjects : MonoBehaviour {
	public GameObject[] objectToShow;
	public GameObject[] objectToHide;
	

	// Use this for initialization
	void Start () {
	
	}

	void Click(){
		for ( int i = 0; i < objectToHide.Length; ++i) {
			objectToHide[i].SetActive( false );
		}
		for ( int i = 0; i < objectToShow.Length; ++i ) {
			objectToShow[i].SetActive( true );
		}
	}

    // Set Object to Show
    public void SetObjectToShow(GameObject obj) {
        // Only the first slot is replaced, and an empty list is left unchanged.
        if ( objectToShow.Length >0 ){
            objectToShow[0] = obj;
        }
    }
}
