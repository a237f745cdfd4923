/*
 * Builds a grid of PlaneTagBase entries by cloning a hidden template, one per shop plane, and
 * sizes a scroll area to fit. Building waits ten Update frames after Start, and OnEnable calls
 * before then are ignored. Each later rebuild first destroys the previous entries.
 */
using UnityEngine;

public class PlanesListBase : MonoBehaviour
{
	public GameObject planeTag;
	private bool ready = false;
	private int stepsToBeReady;
	private GameObject[] buttons;

	public void Start()
	{
		planeTag.SetActive(false);
		ready = false;
		stepsToBeReady = 10;
	}

	void Update()
	{
		if (stepsToBeReady > 0)
		{
			stepsToBeReady--;
			if (stepsToBeReady == 0)
			{
				ready = true;
				BuildButtons();
			}
		}
	}

	public void OnEnable()
	{
		BuildButtons();
	}

	public void BuildButtons()
	{
		if (!ready)
		{
			return;
		}
		if (buttons != null)
		{
			foreach (GameObject oldb in buttons)
			{
				if (oldb != null)
				{
					Object.Destroy(oldb);
				}
			}
		}
		buttons = new GameObject[PlayerPlanes.GetShopPlanesCount()];
		planeTag.SetActive(true);
		float y = 0f;
		float x = 0f;
		bool hasIapPlanes = false;
		// Owning any plane bought through IAP lifts the early-game limit below.
		for (int j = 0; j < Player.GetPlanesCount(); j++)
		{
			PlayerPlane pp = Player.GetPlayerPlane(j);
			if (pp != null && pp.fromIAP)
			{
				hasIapPlanes = true;
				break;
			}
		}
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject shopPlane = PlayerPlanes.GetShopPlane(i);
			if (shopPlane == null)
			{
				continue;
			}
			PlayerPlane player_plane = Player.GetPlayerPlane(shopPlane);
			// Without the shop unlocked and with no IAP plane, only the first two shop planes are
			// listed.
			if (!Tutorial.ShowPlanesShop() && i > 1 && !hasIapPlanes)
			{
				break;
			}
			PlaneBody pb = shopPlane.GetComponent<PlaneBody>();
			if (pb == null)
			{
				continue;
			}
			// Clones are placed relative to the template and reparented, with their scale restored
			// because changing the parent can alter localScale.
			buttons[i] = Object.Instantiate(planeTag, planeTag.transform.position + new Vector3(x, -y, 0f) * MUI_data.scale, planeTag.transform.rotation);
			Vector3 sc = buttons[i].transform.localScale;
			buttons[i].transform.parent = planeTag.transform.parent;
			buttons[i].transform.localScale = sc;
			buttons[i].GetComponent<PlaneTagBase>().SetPlane(player_plane, shopPlane);
			BoxCollider oldBc = planeTag.GetComponent<BoxCollider>();
			BoxCollider newBc = buttons[i].GetComponent<BoxCollider>();
			if (oldBc != null && newBc != null)
			{
				newBc.center = oldBc.center;
				newBc.size = oldBc.size;
			}
			// Three columns: x runs 0, 4.44, 8.88, then 13.32 exceeds 9 and wraps to a row 2.8
			// lower.
			x += 4.44f;
			if (x > 9f)
			{
				x = 0f;
				y += 2.8f;
			}
		}
		// Integer division rounds rows down; e.g. 10 planes give (10 - 3) / 3 = 2, so a size of 6,
		// while three or fewer give 0.
		float size = Mathf.Max(0, (buttons.Length - 3) / 3) * 3f;
		MUI_Scroll sl = GetComponent<MUI_Scroll>();
		if (sl == null)
		{
			sl = GetComponentInChildren<MUI_Scroll>();
		}
		if (sl != null)
		{
			sl.SetSize(new Vector2(0f, size));
			sl.SetOffset(new Vector2(0f, size / 2f));
			sl.ResetScroll();
		}
		// The template was shown only so clones start active, and is hidden again.
		planeTag.SetActive(false);
	}
}
