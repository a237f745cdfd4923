/*
 * Deactivates its GameObject at start whenever the PlayerPrefs key named keyID exists, whatever
 * its stored value.
 */
using UnityEngine;

public class MUI_HideWhenKeyPresent : MonoBehaviour {
	public string keyID = "Offer3";
	
	public void Start()
	{
		if (PlayerPrefs.HasKey(keyID))
			gameObject.SetActive(false);
	}
}
