using UnityEngine;

/// <summary>
/// A plane model, named by its prefab id. Its paint (SetColorSetup) goes on the materials of its
/// renderers as _Color0.._Color5, with the map and decal ids as _MapA, _MapB, _Decal0.._Decal5.
/// </summary>
public class PlaneBody : MonoBehaviour {
	public float speed;
	/// Engine power, 1 at cruise; above 1 the engine is overdriven.
	public float throttle = 1;
	public PlaneSmoke smoke;
	/// One entry per seat.
	public ePilotSkill[] pilotType;
	public Texture icon;
	public Texture shadow;
	public Transform mainBone;
	public int price;
	public Cannon cannon;
	public float climbAngle;
	public float overdrive;
	public float turnSpeed;
	public PlaneColorSetup colorSetup;

	public float GetTrottle() {
		return throttle;
	}

	string PrefabID() {
		return gameObject.name.Replace("(Clone)", "");
	}

	public string GetPlaneName() {
		return PlayerPlane.GetName(PrefabID());
	}

	public string GetPlaneNameShort() {
		return PlayerPlane.GetNameShort(PrefabID());
	}

	void SetColorSetup(PlaneColorSetup setup) {
		colorSetup = setup;
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			Material m = r.material;
			for (int i = 0; i < setup.colors.Length; i++)
				m.SetColor("_Color" + i, setup.colors[i]);
			m.SetFloat("_MapA", setup.texAid);
			m.SetFloat("_MapB", setup.texBid);
			for (int i = 0; i < setup.decals.Length; i++)
				m.SetFloat("_Decal" + i, setup.decals[i].id);
		}
	}
}
