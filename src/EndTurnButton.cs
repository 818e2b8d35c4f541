/*
 * Gates turn ending: SetEnabled keeps the active flag and the Button's interactable state in step,
 * forcing both off while the player's interaction is paused, and a mouse press stops the turn only
 * when active and no preview popup shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndTurnButton : MonoBehaviour
{
    public DemoHumanPlayer player;
    public bool active;

    public void SetEnabled(bool enabled)
    {
        if (player)
        {
            if (player.isInteractionPaused)
            {
                active = false;
                GetComponent<Button>().interactable = false;
                return;
            }

            active = enabled;
            gameObject.GetComponent<Button>().interactable = enabled;
        }
    }

    public void OnMouseDown()
    {
        print("END Button click........................................................");
        if ((active && !VfxHandlerScript.Instance.isPreviewPopupActive))
        {
            SetEnabled(false);
            player.StopTurn();

        }

    }
}
