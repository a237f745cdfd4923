/*
 * Sells a color editor level for gold on click. Short gold brings a message, an already-owned
 * level does nothing, and a purchase removes this button and an optional linked object. The gold
 * check comes first, so short gold is reported even when the level is owned.
 */
using UnityEngine;

public class UnlockColorEditor : MonoBehaviour {
	public int level = 1;
	public int price = 50;
	public GameObject deleteIfPurchased;
	
	void Click() {
		if(Player.GetGold() < price) {
			Radio.MessageBase("NotEnoughGold");
			MessageBox.ShowGoldInApp(Trl.Get("t_NotEnoughGold"));
			return; 
		}
		if(Premium.GetColorEditorLevel() >= level)
			return;
		Player.AddGold(-price);
		Premium.SetColorEditorLevel(level);
		MessageBox.Show(Trl.Get("t_ColorEditorUnlockedMSG"));
		if (deleteIfPurchased)
		{
			Destroy(deleteIfPurchased);
		}

		Destroy(gameObject);
	}
	
	void Update() {

	}
}
