/*
 * Fills a per-plane status tag with name, hull damage bar, portrait, a status line and command
 * buttons whose visibility follows what the plane's AIPilot is doing. SetPlane must run first,
 * since it caches the PlaneBody, the AIPilot and whether this is the player's current plane.
 * UpdateColors redraws from that cache, and PressButton changes the pilot's orders and then
 * redraws. Buttons are addressed by fixed indices 0 to 6.
 */
using UnityEngine;

public class PlaneTag : MonoBehaviour
{
	public TextMesh tn;
	public TextMesh ts;
	public GameObject[] buttons;
	public Renderer hp;
	public Renderer portrait;
	public Transform selector;
	private PlaneBody planeBody;
	private AIPilot aiPilot;
	private bool isPlayer;

	private static Color green = new Color(0.6f, 1f, 0.6f, 1f);
	private static Color grey = new Color(0.7f, 0.7f, 0.7f, 1f);

	public void SetPlane(PlaneBody pb)
	{
		planeBody = pb;
		isPlayer = (PlaneSteering.GetPlane() == planeBody);
		tn.text = pb.GetPlaneName();
		if (isPlayer)
		{
			tn.text += " " + Trl.Get("tActivePlane");
		}
		if (isPlayer)
		{
			tn.color = Color.white;
		}
		ts.text = string.Empty;
		Hull hull = pb.gameObject.GetComponent<Hull>();
		if (hull != null)
		{
			hp.material.SetFloat("_progress", hull.GetDamage());
		}
		portrait.material.SetTexture("_MainTex", pb.icon);
		aiPilot = planeBody.gameObject.GetComponent<AIPilot>();
		UpdateColors();
	}

	public void UpdateColors()
	{
		// Button 4 is transparent white for the player's plane and dark grey for others, and the
		// selector sits just in front of it.
		buttons[4].GetComponent<Renderer>().material.SetColor("_Color", isPlayer ? new Color(1f, 1f, 1f, 0f) : new Color(0.4f, 0.4f, 0.4f, 1f));
		if (isPlayer)
		{
			selector.position = buttons[4].transform.position + new Vector3(0f, 0f, -0.2f);
		}
		int i = 0;
		if (aiPilot.flyReload)
		{
			// Whole seconds left on the reload trip; e.g. with a maximum of 60 and 45.5 s elapsed,
			// this gives 14.
			i = (int)(AIPilot.maxFlyReloadTime - (Time.time - aiPilot.flyReloadTime));
			ts.text = Trl.GetFormat("tFlyingToReload", string.Empty + i);
			for (i = 0; i < 5; i++)
			{
				buttons[i].SetActive(false);
			}
			buttons[6].SetActive(false);
			buttons[4].SetActive(true);
		}
		else if (aiPilot.flyHome)
		{
			ts.text = Trl.Get("tHeadingBase");
			for (i = 0; i < 5; i++)
			{
				buttons[i].SetActive(false);
			}
			buttons[6].SetActive(false);
			buttons[4].SetActive(true);
		}
		else
		{
			// Distance from the world origin tells whether the plane is still en route; e.g. 5500
			// gives 1 + 1500/1000 = 2 after truncating 2.5.
			float d = aiPilot.transform.position.magnitude;
			if (d > 4000f)
			{
				int dist = (int)(1f + (d - 4000f) / 1000f);
				ts.text = Trl.GetFormat("tHeadingToMission", string.Empty + dist);
				for (i = 0; i < 5; i++)
				{
					buttons[i].SetActive(false);
				}
				buttons[6].SetActive(false);
				buttons[4].SetActive(true);
			}
			else
			{
				ts.text = AmmoText();
				for (i = 0; i < 5; i++)
				{
					buttons[i].SetActive(true);
				}
				// All five are shown first, then bombs and reload are narrowed by pilot state;
				// button 6 also needs more than three finished missions or a finished tutorial.
				buttons[2].SetActive(aiPilot.HasMaxBombs());
				buttons[3].SetActive(!isPlayer && aiPilot.CanReload());
				buttons[6].SetActive(!isPlayer && (Player.finishedMissions > 3 || Tutorial.IsFinished()));
				buttons[0].GetComponent<Renderer>().material.SetColor("_Color", aiPilot.attackPlanes ? green : grey);
				buttons[1].GetComponent<Renderer>().material.SetColor("_Color", aiPilot.attackVehicles ? green : grey);
				buttons[2].GetComponent<Renderer>().material.SetColor("_Color", aiPilot.attackStructures ? green : grey);
			}
		}
	}

	public string AmmoText()
	{
		string text = string.Empty;
		Cannon20mm cannon = planeBody.GetComponent<Cannon20mm>();
		RocketBay rb = planeBody.GetComponent<RocketBay>();
		BombBay bb = planeBody.GetComponent<BombBay>();
		TorpedoBay tb = planeBody.GetComponent<TorpedoBay>();
		if (cannon != null)
		{
			text = text + Trl.GetFormat("tShortCannon20mm", string.Empty + cannon.ammo) + "\n";
		}
		if (rb != null && rb.rockets > 0)
		{
			text = text + Trl.GetFormat("tShortRocket", string.Empty + rb.rockets) + "\n";
		}
		if (bb != null && bb.bombs > 0)
		{
			text = text + Trl.GetFormat("tShortBomb", string.Empty + bb.bombs) + "\n";
		}
		if (tb != null && tb.torpedos > 0)
		{
			text = text + Trl.GetFormat("tShortTorpedo", string.Empty + tb.torpedos) + "\n";
		}
		if (text.Length < 1)
		{
			return string.Empty;
		}
		// Drops the trailing newline after the last weapon line.
		return text.Substring(0, text.Length - 1);
	}

	public void PressButton(int i)
	{
		// Orders are ignored unless the pilot reports it can be played by the player, and every
		// accepted press clears the pilot's current target.
		if (aiPilot == null || !aiPilot.CanBePlayedByPlayer(true))
		{
			return;
		}
		aiPilot.target = null;
		if (i == 0)
		{
			aiPilot.attackPlanes = !aiPilot.attackPlanes;
		}
		if (i == 1)
		{
			aiPilot.attackVehicles = !aiPilot.attackVehicles;
		}
		if (i == 2)
		{
			aiPilot.attackStructures = !aiPilot.attackStructures;
		}
		if (i == 3 && aiPilot.CanReload())
		{
			aiPilot.FlyReload();
		}
		if (i == 5)
		{
			aiPilot.FlyHome();
		}
		// Button 4 makes this plane the player's and forwards a Click to button 5's object.
		if (i == 4)
		{
			PlaneSteering.SetPlane(planeBody);
			buttons[5].SendMessage("Click");
		}
		// Attack toggles and fly-home answer with a roger radio message.
		if (i < 3 || i == 5)
		{
			Radio.ResetDelay(eRadio.roger);
			Radio.Message(eRadio.roger);
		}
		UpdateColors();
	}
}
