/*
 * Refreshes the premium-mode text each time the window opens and hides its buttons while premium
 * mode is on.
 */
using UnityEngine;

public class PremiumModeWindow : MonoBehaviour
{
	public TextMesh tm;
	public GameObject[] buttons;

	public void OnEnable()
	{
		Print();
	}

	public void Print()
	{
		bool im = Premium.IsPremiumMode();
		foreach (GameObject b in buttons)
		{
			b.SetActive(!im);
		}
		tm.text = Premium.GetPremiumModeText();
		tm.gameObject.SendMessage("TextChanged");
	}
}
