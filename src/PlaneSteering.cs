using System.Collections.Generic;
using UnityEngine;

/// The plane the player flies, and the planes of the player's flight.
public static class PlaneSteering {
	static PlaneBody plane;

	public static PlaneBody GetPlane() {
		return plane;
	}

	public static void SetPlane(PlaneBody p) {
		plane = p;
	}

	/// Every plane of the player's side.
	public static PlaneBody[] GetPlanes() {
		List<PlaneBody> flight = new List<PlaneBody>();
		foreach (PlaneBody p in (PlaneBody[])Object.FindObjectsOfType(typeof(PlaneBody))) {
			Hull hull = p.GetComponent<Hull>();
			if (hull != null && hull.party == eParty.friend)
				flight.Add(p);
		}
		return flight.ToArray();
	}
}
