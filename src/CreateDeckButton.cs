/*
 * Creates a deck when the button is pressed. With no decks, it opens the build view and the exit
 * popup. Otherwise, it creates the deck only if the entered name is valid. In both cases it then
 * plays a sound and selects a deck button.
 */
using CCGKit;
using UnityEngine;

public class CreateDeckButton : MonoBehaviour
{
    public DeckBuilderScene scene;
    
    private DeckFilter _deckFilter;
    
    void Start()
    {
        
    }

    public void OnButtonPressed()
    {
        if (GameManager.Instance.playerDecks.Count == 0)
        {
            scene.CreateNewDeck();
            DeckBuilderUIManager.Instance.buildDeckToggle.isOn = true;
            scene.gameObject.GetComponent<Advanced_InputNavigator>().enabled = false;
            scene.ShowExitPopUp(true);
        }
        else
        {
            // The name check applies only when decks already exist, and an invalid name creates
            // nothing.
            if (EditInputField.instance.CheckValidName())
            {
                scene.CreateNewDeck();
                EditInputField.instance.SaveDeckName();
            }
        }

        AddNewDeckSound();
        // Presses the second-to-last entry in the list, so with 5 children it presses index 3.
        // With fewer than two children, nothing is pressed.
        if (scene.deckListContent.transform.childCount > 1)
        {
            scene.deckListContent.transform.GetChild(scene.deckListContent.transform.childCount - 2).GetComponent<DeckButton>().OnButtonPressed();
        }

        
    }

    public void AddNewDeckSound()
    {
        EventManager.OnInvokeAddNewDeckSoundEvent();
    }
}
