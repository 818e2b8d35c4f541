using System.Collections.Generic;
using UnityEngine;

public class NewDecksInputNaviagtorController : MonoBehaviour
{
    
    public Advanced_InputNavigator inputNav;
    /// <summary>
    /// New decks are inserted from index 2 onward. Each add moves the insert point forward by one.
    /// </summary>
    int insertIndex = 2;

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
        inputNav.NavigatableObjects.Insert(insertIndex, navigatable);
        insertIndex++;
        inputNav.NextIndex(insertIndex);

        return navigatable;
    }

   /// <summary>
   /// insertIndex drops by one whichever deck is removed, so later inserts land one slot earlier.
   /// </summary>
   public void RemoveDeck(Navigatable navigatable)
    {
        inputNav.PrevIndex(insertIndex);
        insertIndex--;
        inputNav.NavigatableObjects.Remove(navigatable);

    }



}
