using System.Collections.Generic;
using UnityEngine;

public class NewDecksInputNaviagtorController : MonoBehaviour
{
    
    public Advanced_InputNavigator inputNav;
    /// <summary>
    /// New decks are inserted from index 2 onward. Each add moves the insert point forward by one.
    /// </summary>
    int i = 2;

    // Start is called before the first frame update
    void Start()
    {
        inputNav = GetComponent<Advanced_InputNavigator>();
    }


   public Navigatable AddDeck(DeckButton deckButton)
    {

        Navigatable navigatable = new Navigatable();
        navigatable.EditInputfieldobject = new EditInputfieldproperties();
        navigatable.Type = Navigatable.objecttype.EditInputField;
        navigatable.EditInputfieldobject.ButtonObject = deckButton.triggerBtnObject;
        navigatable.EditInputfieldobject.textObject = deckButton.nameText;
        inputNav.NavigatableObjects.Insert(i, navigatable);
        i++;
        inputNav.NextIndex(i);

        return navigatable;
    }

   /// <summary>
   /// i drops by one whichever deck is removed, so later inserts land one slot earlier.
   /// </summary>
   public void RemoveDeck(Navigatable deckButton)
    {
        inputNav.PrevIndex(i);
        i--;
        inputNav.NavigatableObjects.Remove(deckButton);

    }



}
