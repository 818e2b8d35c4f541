/*
 * Holds the name and description of one state icon and, when the icon is clicked with a name other
 * than blank or "None", asks GameUI to show them; StateHandler sets and clears these values.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class StateIconPopup : MonoBehaviour
{
    [SerializeField] private string StateName;
    [SerializeField] private string StateInfo;
    [SerializeField] private bool isPlayerState;

    public void OnMouseDown()
    {
        if (StateName != "" && StateName != "None")
        {
            Debug.Log("Found State, Show State InfoPopup");
            GameUI.Instance.SetCardInfoPopup(StateName, StateInfo, GameUI.Instance.cardInfoPopupPrefab, isPlayerState, 6f, true);
        }
    }

    public void SetStateInfo(string stateName, string stateInfo)
    {
        StateName = stateName;
        StateInfo = stateInfo;
    }

    public void RemoveStateInfo()
    {
        // Blank values stop OnMouseDown from opening a popup.
        StateName = "";
        StateInfo = "";
    }
}
