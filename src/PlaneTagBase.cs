/*
 * Fills one entry of the plane list with its short name and portrait. Owned planes show their
 * state colour and repair cost. Planes not yet owned are dimmed and show a price, halved with
 * booster 1, or the word free when a free purchase applies. Click loads an owned plane or opens
 * the shop for an unowned one, then forwards Click up the hierarchy.
 */
using UnityEngine;

public class PlaneTagBase : MonoBehaviour
{
	public TextMesh tn;
	public TextMesh tp;
	public TextMesh ts;
	public Renderer portrait;
	private GameObject prefab;
	private PlayerPlane playerPlane;

	public void SetPlane(PlayerPlane pp, GameObject pref)
	{
		playerPlane = pp;
		prefab = pref;
		PlaneBody pc = prefab.GetComponent<PlaneBody>();
		tn.text = pc.GetPlaneNameShort();
		tn.gameObject.SendMessage("TextChanged");
		portrait.material.mainTexture = pc.icon;
		portrait.material.SetColor("_Color", (playerPlane != null) ? new Color(1f, 1f, 1f, 0f) : new Color(0.4f, 0.4f, 0.4f, 1f));
		if (playerPlane != null)
		{
			tp.gameObject.SetActive(false);
		}
		else
		{
			if (PlayerPlanes.IsFreePlanePurchaseNow(Price(pc)))
			{
				tp.text = Trl.Get("tPlanePriceFree");
			}
			else
			{
				tp.text = string.Empty + Price(pc);
			}
			tp.gameObject.SendMessage("TextChanged");
			tn.color = new Color(0.8f, 0.8f, 0.8f, 0.8f);
		}
		if (playerPlane != null)
		{
			switch (pp.state)
			{
			case 0:
				ts.color = new Color(1f, 1f, 1f, 1f);
				break;
			case 2:
				ts.color = new Color(1f, 0.7f, 0.7f, 1f);
				break;
			case 1:
				ts.color = new Color(0.7f, 1f, 0.7f, 1f);
				break;
			}
			// Planes in states 0 or 1 without pilots show a yellow no-pilots note instead of the
			// state text.
			if (pp.state < 2 && !pp.HasPilots())
			{
				ts.text = Trl.Get("tPlaneState_noPilots");
				ts.color = new Color(1f, 0.9f, 0.5f, 1f);
			}
			else
			{
				ts.text = Trl.GetFormat("tPlaneState_" + pp.state, string.Empty + pp.RepairCost());
			}
			// Only the first line of the translated state text is kept.
			string[] sl = ts.text.Split('\n');
			ts.text = sl[0];
			ts.gameObject.SetActive(true);
			tn.color = ts.color;
		}
		else
		{
			ts.gameObject.SetActive(false);
		}
	}

	public void Click()
	{
		if (playerPlane != null)
		{
			PlayerPlanes.instance.ResetIsShop();
			PlayerPlanes.LoadPlane(prefab);
			// Owned entries forward Click three parents up, shop entries two.
			transform.parent.parent.parent.SendMessage("Click");
		}
		else
		{
			PlayerPlanes.instance.StartPlaneShop(prefab);
			transform.parent.parent.SendMessage("Click");
		}
	}

	private int Price(PlaneBody pb)
	{
		float mul = 1f;
		if ((Premium.HasBooster(1)))
		{
			mul = 0.5f;
		}
		return (int)(pb.price * mul);
	}
}
