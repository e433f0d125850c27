/*
 * Holds one pop-up's texts and buttons. SetPopUpDetails fills them and remembers the pop-up's
 * name, and either button press acts on that name and then destroys the pop-up's own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogBox : MonoBehaviour
{
	public Text Heading;
	public Text Instruction;
	public Text PositiveButtonText;
	public Text NegativeButtonText;
	public GameObject NegativeButton;

	string popUpName;

	public void SetPopUpDetails(string _popUpName, string heading, string positiveButtonText)
	{
		// Gives no negative button and an empty instruction.
		SetPopUpDetails(_popUpName, heading, positiveButtonText, string.Empty, string.Empty);
	}

	public void SetPopUpDetails(string _popUpName, string heading, string positiveButtonText, string instruction)
	{
		SetPopUpDetails(_popUpName, heading, positiveButtonText, string.Empty, instruction);
	}

	public void SetPopUpDetails(string _popUpName, string heading, string positiveButtonText, string negativeButtonText, string instruction)
	{
		popUpName = _popUpName;
		Heading.text = heading;
		Instruction.text = instruction;
		PositiveButtonText.text = positiveButtonText;
		NegativeButtonText.text = negativeButtonText;
		// The button is hidden only for empty text; null negative text leaves it shown.
		NegativeButton.SetActive(negativeButtonText != string.Empty);
	}

	public void OnPositiveButton()
	{
		if (popUpName == "RateUsPopUp")
		{
			PlayerPrefs.SetString("RateUsClicked", "true");
			Application.OpenURL("market://details?id=" + Application.identifier);
		}
		else if (popUpName == "RemoveAdsPopUp")
		{
			IntegrationManager.Instance.Purchase_NonConsumable("REMOVE_ADS");
		}
		Destroy(gameObject);
	}

	public void OnNegativeButton()
	{
		Destroy(gameObject);
	}
}
