/*
 * Plays the TreasureChestOpening state, whose name must match a state in the animator's
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class TreasureChestControls : MonoBehaviour
{
    public Animator treasureChestAnimator;
    public void PlayChestOpenAnimation()
    {
        treasureChestAnimator.Play("TreasureChestOpening");   
    }
}
