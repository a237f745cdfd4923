/*
 * Panel for moving gold between the player's purse and the nations exchange bank in steps of 10 or
 * 100. Any step that cannot be moved is drawn in the warning colour. Start caches the normal
 * colour and writes the help text before the first refresh, so OnEnable refreshes only once Start
 * has run. isOpen is true while the panel is enabled. Each transfer handler checks the balance,
 * moves the amount and redraws.
 */
using UnityEngine;

public class ResourcesMenu : MonoBehaviour
{
	public static bool isOpen = false;
	public TextMesh transferToNationsBankValue_100;
	public TextMesh transferToNationsBankValue_10;
	public TextMesh transferFromNationsBankValue_100;
	public TextMesh transferFromNationsBankValue_10;
	public Color colorTransferImpossible;
	public TextMesh nationsBankDescription;
	public TextMesh nationsBankCurrentValue;
	protected Color colorTransferNormal;
	protected int transferToBankVal_100 = 100;
	protected int transferToBankVal_10 = 10;
	protected int transferFromBankVal_100 = 100;
	protected int transferFromBankVal_10 = 10;
	protected bool started;

	public void Start()
	{
		colorTransferNormal = transferToNationsBankValue_100.color;
		if (nationsBankDescription != null)
		{
			nationsBankDescription.text = Trl.Get("tBankNationsGoldExchangeHelp1");
			if (Premium.bankNationsExchangeCommisionPercent > 0)
			{
				// The commission line is appended only when the commission is positive.
				nationsBankDescription.text += "\n" + Trl.GetFormat("tBankNationsGoldExchangeHelp2", Premium.bankNationsExchangeCommisionPercent.ToString());
			}
			// DontRequireReceiver keeps the message from raising an error when nothing handles
			// TextChanged.
			nationsBankDescription.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
		}
		UpdateValues();
		started = true;
	}

	public void OnEnable()
	{
		isOpen = true;
		if (started)
		{
			UpdateValues();
		}
	}

	public void OnDisable()
	{
		isOpen = false;
	}

	private void UpdateValues()
	{
		// The small step is capped by the balance, e.g. 7 gold gives 7, while the 100 step stays
		// fixed and is only coloured unavailable.
		transferToBankVal_10 = Mathf.Min(10, Player.GetGold());
		transferToNationsBankValue_10.text = transferToBankVal_10.ToString();
		transferToNationsBankValue_10.color = ((Player.GetGold() > 0) ? colorTransferNormal : colorTransferImpossible);
		transferToNationsBankValue_100.text = transferToBankVal_100.ToString();
		transferToNationsBankValue_100.color = ((Player.GetGold() >= transferToBankVal_100) ? colorTransferNormal : colorTransferImpossible);
		transferFromBankVal_10 = Mathf.Min(10, Player.GetBankNationsExchangeGold());
		transferFromNationsBankValue_10.text = transferFromBankVal_10.ToString();
		transferFromNationsBankValue_10.color = ((Player.GetBankNationsExchangeGold() > 0) ? colorTransferNormal : colorTransferImpossible);
		transferFromNationsBankValue_100.text = transferFromBankVal_100.ToString();
		transferFromNationsBankValue_100.color = ((Player.GetBankNationsExchangeGold() >= transferFromBankVal_100) ? colorTransferNormal : colorTransferImpossible);
		nationsBankCurrentValue.text = CashCounter.GetFormattedValue(Player.GetBankNationsExchangeGold());
	}

	private void OnTransferGoldToBank_100()
	{
		if (Player.GetGold() < transferToBankVal_100)
		{
			return;
		}
		Player.TransferGoldToBankNationsExchange(transferToBankVal_100);
		Player.Save();
		UpdateValues();
	}

	/// <summary>
	/// Any positive balance is enough because UpdateValues capped the 10 step to it.
	/// </summary>
	private void OnTransferGoldToBank_10()
	{
		if (Player.GetGold() <= 0)
		{
			return;
		}
		Player.TransferGoldToBankNationsExchange(transferToBankVal_10);
		Player.Save();
		UpdateValues();
	}

	private void OnTransferGoldFromBank_100()
	{
		if (Player.GetBankNationsExchangeGold() < transferFromBankVal_100)
		{
			return;
		}
		Player.TransferGoldFromBankNationsExchange(transferFromBankVal_100);
		UpdateValues();
	}

	private void OnTransferGoldFromBank_10()
	{
		if (Player.GetBankNationsExchangeGold() <= 0)
		{
			return;
		}
		Player.TransferGoldFromBankNationsExchange(transferFromBankVal_10);
		UpdateValues();
	}
}
