/*
 * On Awake, builds a grid of avatar images with one prefab copy per avatarItems entry, in list
 * order, each showing that avatar's full sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarsSetUp : MonoBehaviour
{
    [SerializeField] GameObject avatarImagePrefab;
    [SerializeField] AvatarsListScriptableObject avatarItemsListObject;
    
    private void Awake()
    {
        Debug.Log("Instantiating!!!!!!!!!!!!!!!!!??");
        foreach(AvatarItemsScriptableObject avatarItem in avatarItemsListObject.avatarItems)
        {
            GameObject instantiatedItem = Instantiate(avatarImagePrefab);
            instantiatedItem.transform.SetParent(this.transform);
            // The prefab must carry an Image component, or this line throws.
            instantiatedItem.GetComponent<Image>().sprite = avatarItem.avatarImageFull;
        }
    }
}
