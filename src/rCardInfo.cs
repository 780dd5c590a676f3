/*
 * Unity component with no behaviour of its own; it only exposes a card detail panel's text, image
 * and container references as public fields, assignable in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class rCardInfo : MonoBehaviour 
{
	// CARD INFO LEFT COLUMN
	public Text title;
	
	public Text rarityLbl;
	public Text rarityText;
	
	public Text typeLbl;
	public Text typeText;
	
	// CARD
	public rCardItem card;
	
	// CARD INFO RIGHT COLUMN
	public Text scoreLbl;
	/// <summary>
	/// Each right-column stat has a label, a current value and a separate upgrade text.
	/// </summary>
	public Text scoreText;
	public Text scoreUpgradeText;
	
	public Text occurrenceLbl;
	public Text occurrenceText;
	public Text occurrenceUpgradeText;
	
	public Text frequencyLbl;
	public Text frequencyText;
	public Text frequencyUpgradeText;

	// DESCRIPTION/OWN
	public Text description;
	public Text upgradeGivesLbl;
	
	public Text upgradeXP;
	public Text upgradeLbl;
	public Text upgradeCoins;
	
	public Text useText;
	
	public Image blackOverlay;
	public GameObject bottomContainer;
}
