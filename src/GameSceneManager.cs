/*
 * Loads avatar sprites into the match UI from AvatarManager's item list. Awake fills six player
 * images from the entry at avatarIndex and three opponent images from the entry at
 * opponentAvatarIndex, each image taking one of three variants: gameplay cutout, full image or
 * versus cutout. SetOpponentAvatar repeats only the opponent step, for use once
 * opponentAvatarIndex has been set after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSceneManager : MonoBehaviour
{
    public static GameSceneManager instance;
    public PlayerAvatar playerAvatar;
    public PlayerAvatar opponentAvatar;

    public GameObject gameScene;

    [Header("Player Avatars")]
    public Image inGameAvatar;
    public Image vsAvatar;
    public Image winAvatar;
    public Image loseAvatar;
    public Image drawAvatar;
    public Image halfFaceAvatar;

    [Header("Opponent Avatars")]
    public Image opponentInGameAvatar;
    public Image opponentVsAvatar;
    public Image opponentHalfFaceAvatar;


    void Awake()
    {
        // The first instance to wake stays as the static reference; later ones still set their own
        // sprites below.
        if (instance == null)
        {
            instance = this;
        }

        // Needs AvatarManager.instance to exist before this Awake and both indices to lie inside
        // avatarItems, or these lookups throw.
        inGameAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarGameplayCutout;
        vsAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarImageFull;
        winAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarImageFull;
        loseAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarImageFull;
        drawAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarImageFull;
        halfFaceAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarVersusCutout;

        opponentInGameAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.opponentAvatarIndex].avatarGameplayCutout;
        opponentVsAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.opponentAvatarIndex].avatarImageFull;
        opponentHalfFaceAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.opponentAvatarIndex].avatarVersusCutout;
    }

    /// <summary>
    /// These three assignments match the opponent lines in Awake, so the two must be changed
    /// together.
    /// </summary>
    public void SetOpponentAvatar()
    {
        opponentInGameAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.opponentAvatarIndex].avatarGameplayCutout;
        opponentVsAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.opponentAvatarIndex].avatarImageFull;
        opponentHalfFaceAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.opponentAvatarIndex].avatarVersusCutout;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
