/*
 * Keeps one persistent AvatarManager that holds the chosen avatar index, which SetAvatarIndex
 * copies from the carousel. It also looks up avatar assets in the shared list by position, by name
 * or by full-image sprite.
 */
using UnityEngine;
using DanielLochner.Assets.SimpleScrollSnap;

public class AvatarManager : MonoBehaviour
{
    public static AvatarManager instance;

    public AvatarItemsScriptableObject currentlySelectedAvatar;

    public AvatarsListScriptableObject avatarItemsListObject;

    public SimpleScrollSnap scrollSnap;

    public CharacterSelection characterSelection;

    public int avatarIndex;

    public int opponentAvatarIndex;

    private void Awake()
    {        
        DontDestroyOnLoad(this);
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Update()
    {
    }

    public void SetAvatarIndex()
    {
        avatarIndex = characterSelection.centerIndex;
    }

    public AvatarItemsScriptableObject GetAvatarItems(int index)
    {
        // Throws ArgumentOutOfRangeException when index is outside the list.
        return avatarItemsListObject.avatarItems[index];
    }

    /// <summary>
    /// Exact, case-sensitive match: Find returns the first hit, or null when no avatar has that
    /// name.
    /// </summary>
    public AvatarItemsScriptableObject GetAvatarItems(string avatarName)
    {
        return avatarItemsListObject.avatarItems.Find(x => x.avatarName == avatarName);
    }

    public AvatarItemsScriptableObject GetAvatarItems(Sprite avatarSprite)
    {
        return avatarItemsListObject.avatarItems.Find(x => x.avatarImageFull == avatarSprite);
    }
}
