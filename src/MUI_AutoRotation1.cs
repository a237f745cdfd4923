/*
 * Keeps the screen orientation following the physical device orientation, but only for
 * orientations whose public flag is enabled. Start logs the object's full hierarchy path, keeps
 * the object across scene loads and applies the current orientation. Update then calls
 * AdjustOrientation again only when Input.deviceOrientation differs from the last value seen.
 */
using UnityEngine;

public class MUI_AutoRotation1 : MonoBehaviour {


    public bool portrait = false;
    public bool portraitUpsideDown = false;
    public bool landscapeRight = true;
    public bool landscapeLeft = true;
    
    /// <summary>
    /// Last device orientation read by AdjustOrientation; Update compares against it so that work
    /// happens only on a change.
    /// </summary>
    private DeviceOrientation orientation;

    // Use this for initialization
    public void Start () {
        // Builds a slash-separated path from the root down, e.g. "Root/Panel/Rotator", by
        // prepending each parent's name.
        string path = gameObject.name;
		Transform t = transform.parent;
		while(t!=null){
			path = t.gameObject.name + "/" + path;
			t=t.parent;
        }
        Debug.LogError("autoRotation on object " + path);
        DontDestroyOnLoad(gameObject);
		AdjustOrientation();
    }

    // Update is called once per frame
    public void Update () {
		if(orientation!=Input.deviceOrientation){
			AdjustOrientation();
        }
    }

	public void AdjustOrientation (){
		orientation = Input .deviceOrientation;
		// Face-up, face-down and unknown device orientations match no case, so the screen keeps
		// its current orientation.
		switch ( orientation ) {
			case DeviceOrientation.LandscapeLeft:
				if ( landscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft ){
					Screen.orientation = ScreenOrientation.LandscapeLeft;
				}
				break;
			case DeviceOrientation.LandscapeRight:
				if ( landscapeRight && Screen.orientation != ScreenOrientation.LandscapeRight ){
					Screen.orientation = ScreenOrientation.LandscapeRight;
				}
				break;
			case DeviceOrientation.Portrait:
				if ( portrait && Screen.orientation != ScreenOrientation.Portrait ){
					Screen.orientation = ScreenOrientation.Portrait;
				}
				break;
			case DeviceOrientation.PortraitUpsideDown:
				if ( portraitUpsideDown && Screen.orientation != ScreenOrientation.PortraitUpsideDown ){
					Screen.orientation = ScreenOrientation.PortraitUpsideDown;
				}
				break;
		}
	}
	
}
