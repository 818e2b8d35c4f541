/*
 * OpenChest swaps the closed chest for the opened one and hides the player's card hand. It shows
 * fuelDiffernce as the reward and copies the current fuel string from LeagueManager's user details
 * into the open-chest label.
 */
using TMPro;
using UnityEngine;

public class TreasureChestButton : MonoBehaviour
{
    public GameObject treasureChestOpened;
    public GameObject treasureChestClosed;
    public TMP_Text closedFuelAmountText;
    public TMP_Text openFuelAmountText;
    public TMP_Text changeInFuelText;

    public float oldFuelValue;
    public float fuelDiffernce;

    public GameObject playerCardHand;
    public void OpenChest()
    {        
        playerCardHand.SetActive(false);
        treasureChestOpened.SetActive(true);
        treasureChestClosed.SetActive(false);
        changeInFuelText.text = "You got " + fuelDiffernce.ToString() + " FUEL! ";
        openFuelAmountText.text = LeagueManager.Instance.getUserDetails.data.battle_data.fuel;

    }
}
