using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pilots window: one PilotInfoTag per pilot, cloned from the hidden tag template.
/// Mode 0 assigns the player's pilots to a seat, 1 trains them, 2 lists the recruits.
/// </summary>
public class MenuPilots : MonoBehaviour {
	public PilotInfoTag tagTemplate;
	public int mode;
	public float tagDistance = 1.2f;
	/// How many tags the window shows; the scroll area covers the rest.
	public int windowRows = 4;
	public List<Pilot> recruits;
	public GameObject backWindow;
	public GameObject trainingWindow;

	List<GameObject> tags = new List<GameObject>();

	void OnEnable() {
		UpdatePilotsList(true);
	}

	/// Rebuilds the tags; resetScroll puts a scroll area of the window back at the start.
	public void UpdatePilotsList(bool resetScroll) {
		foreach (GameObject t in tags)
			Destroy(t);
		tags.Clear();
		GameObject template = tagTemplate.gameObject;
		template.SetActive(true);
		foreach (Pilot p in mode == 2 ? recruits : Player.pilots) {
			if (p == null)
				continue;
			GameObject tag = (GameObject)Instantiate(template, template.transform.position - new Vector3(0, tags.Count * tagDistance, 0) * MUI_data.scale, template.transform.rotation);
			tag.transform.parent = template.transform.parent;
			PilotInfoTag info = tag.GetComponent<PilotInfoTag>();
			info.SetParentWnd(this);
			info.SetMode(mode);
			info.SetPilot(p);
			tags.Add(tag);
		}
		template.SetActive(false);
		MUI_Scroll scroll = GetComponentInChildren<MUI_Scroll>();
		if (scroll)
			scroll.SetSize(new Vector2(0, Mathf.Max(0, tags.Count - windowRows) * tagDistance));
		if (resetScroll && scroll)
			scroll.ResetScroll();
	}

	public void RemovePilot(Pilot p) {
		recruits.Remove(p);
		UpdatePilotsList(false);
	}

	public void StartTraining(Pilot p) {
		gameObject.SetActive(false);
		trainingWindow.SetActive(true);
	}

	public void GoBack() {
		gameObject.SetActive(false);
		if (backWindow)
			backWindow.SetActive(true);
	}
}
