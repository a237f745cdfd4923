/*
 * Keeps objectToShow active unless a hide-all was requested, and objectToHide always inactive.
 * MUISetupHideAll, reached by message, applies this at once and records the flag so Start, if it
 * runs later, respects it. Both arrays must be set and hold no null entries.
 */
using UnityEngine;

public class MUI_setup_ShowHide : MonoBehaviour
{

    public GameObject[] objectToShow;
    public GameObject[] objectToHide;
    bool hideAllCall;

    void Start()
    {
        for (int i=0; i<objectToShow.Length; i++)
            objectToShow[i].SetActive(!hideAllCall);
        for (int i=0; i<objectToHide.Length; i++)
            objectToHide[i].SetActive(false);
    }

    void MUISetupHideAll(bool hide) 
    {
		hideAllCall = hide;
    	// call when hide-all function called
    	for (int i=0; i<objectToShow.Length; i++)
    		objectToShow[i].SetActive(!hide);
    	for (int i=0; i<objectToHide.Length; i++)
    		objectToHide[i].SetActive(false);
    }
}
