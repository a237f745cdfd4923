/*
 * On Awake, loads saved MUI_data when it can; otherwise it initializes the data fresh and sends
 * functionToCall to objectToCall so game code can fill in defaults.
 */
using UnityEngine;

public class MUI_Init : MonoBehaviour {
	[Tooltip("GameObject to call \nto initialize MUI_data \n(game checkboxes)")]
	public GameObject objectToCall;
	[Tooltip("function to call \nto initialize MUI_data \n(game checkboxes)")]
	public string functionToCall;
	
	void Awake()
	{
		if(MUI_data.CanLoad())
		{
			MUI_data.Load();
		}
		else
		{
			MUI_data.Init();
			if (objectToCall)
			{
				objectToCall.SendMessage(functionToCall);
			}
		}
	}
}
