/*
 * Drives a seven-slot avatar carousel. centerIndex marks the selected entry, and SetAroundIndex
 * fills the center image plus three neighbours on each side, wrapping past either end of
 * avatarItems. Next and Previous step the index, and Reset returns it to AvatarManager's stored
 * choice. AvatarManager.SetAvatarIndex later reads centerIndex back, so browsing alone does not
 * change the saved avatar.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour
{
    [SerializeField]
    AvatarsListScriptableObject avatarItemsListObject;

    public int centerIndex;

    public Image left1;
    public Image left2;
    public Image left3;
    public Image right1;
    public Image right2;
    public Image right3;
    public Image centerImage;

    private void Awake()
    {
        // Needs AvatarManager.instance to be set already, so the manager's Awake must run before
        // this one.
        centerIndex = AvatarManager.instance.avatarIndex;
        SetAroundIndex(centerIndex);
    }

    // Start is called before the first frame update
    void Start()
    {
              
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Next()
    {
        centerIndex = NextItemIndex(centerIndex);
        SetAroundIndex(centerIndex);
    }

    public void Previous()
    {
        centerIndex = PreviousItemIndex(centerIndex);
        SetAroundIndex(centerIndex);
    }

    public void Reset()
    {
        centerIndex = AvatarManager.instance.avatarIndex;
        SetAroundIndex(AvatarManager.instance.avatarIndex);
    }

    /// <summary>
    /// Example with five avatars and index 0: left1 to left3 show entries 4, 3 and 2, and right1 to
    /// right3 show 1, 2 and 3; with fewer than four avatars, some slots repeat.
    /// </summary>
    void SetAroundIndex(int index)
    {
        centerImage.sprite = avatarItemsListObject.avatarItems[index].avatarImageFull;

        left1.sprite = avatarItemsListObject.avatarItems[PreviousItemIndex(index)].avatarImageFull;
        left2.sprite = avatarItemsListObject.avatarItems[PreviousItemIndex(PreviousItemIndex(index))].avatarImageFull;
        left3.sprite = avatarItemsListObject.avatarItems[PreviousItemIndex(PreviousItemIndex(PreviousItemIndex(index)))].avatarImageFull;

        right1.sprite = avatarItemsListObject.avatarItems[NextItemIndex(index)].avatarImageFull;
        right2.sprite = avatarItemsListObject.avatarItems[NextItemIndex(NextItemIndex(index))].avatarImageFull;
        right3.sprite = avatarItemsListObject.avatarItems[NextItemIndex(NextItemIndex(NextItemIndex(index)))].avatarImageFull;
    }

    int PreviousItemIndex(int index)
    {
        if(index - 1 < 0)
        {
            return avatarItemsListObject.avatarItems.Count - 1;
        }
        else
        {
            return index - 1;
        }
    }

    int NextItemIndex(int index)
    {
        // Wraps only when index is exactly the last position, so index must already be in range.
        if (index + 1 == avatarItemsListObject.avatarItems.Count)
        {
            return 0;
        }
        else
        {
            return index + 1;
        }
    }
}
