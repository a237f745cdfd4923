using UnityEngine;

/// A region of the campaign map.
public class Country : MonoBehaviour {
	public int countryID;
}
