/*
 * Editor-created asset of three avatar lists; the manager, carousel and grid read avatarItems,
 * whose order fixes each avatar's index.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "AvatarsListScriptableObject", menuName = "ScriptableObjects/AvatarsListScriptableObject", order = 1)]
public class AvatarsListScriptableObject : ScriptableObject
{
    public List<AvatarItemsScriptableObject> avatarItems;
    public List<AvatarItemsScriptableObject> MaleAvatars;
    public List<AvatarItemsScriptableObject> GirlAvatars;
}
