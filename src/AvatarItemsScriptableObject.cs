/*
 * Editor-created asset bundling one avatar's name, prefab and the three sprites used for the full
 * view, the versus screen and gameplay.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AvatarItemsScriptableObject", menuName = "ScriptableObjects/AvatarItemsScriptableObject", order = 1)]
public class AvatarItemsScriptableObject : ScriptableObject
{
    public string avatarName;
    public GameObject avatarPrefab;
    public Sprite avatarImageFull;
    public Sprite avatarVersusCutout;
    public Sprite avatarGameplayCutout;
}
