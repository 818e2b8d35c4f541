using DG.Tweening;
using UnityEngine;

/// <summary>
/// Base popup class. A popup informs its parent <see cref="BaseScene"/> when it is closed.
/// </summary>
public class Popup : MonoBehaviour
{
    [HideInInspector]
    public BaseScene parentScene;

    public int turnCount;

    public System.Action onClosed;

    protected Advanced_InputNavigator basenavi;
    /// <summary>
    /// Sets the popup as the last child (top of the sibling index). This ensures that
    /// its UI draws over other scene elements.
    /// </summary>
    public void Awake()
    {
        this.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Destroys the gameobject (along with any child componests) and informs its parent BaseScene
    /// that the closure has occured.
    /// </summary>
    public void Close()
    {
        // Gives input navigation back to basenavi when one is set.
        if (basenavi)
        {
            basenavi.enabled = true;

        }
        // Without a parent scene, onClosed and the close event never fire; the object is only
        // destroyed.
        if (parentScene != null)
        {
            parentScene.OnPopupClosed(this);
            onClosed?.Invoke();
            EventManager.OnInvokeGamePopupCloseEvent();

        }
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Does nothing unless isGamePlay is true; then raises the next button event instead of the
    /// close event and leaves basenavi untouched.
    /// </summary>
    public void Close(bool isGamePlay)
    {
        if (isGamePlay)
        {
            if (parentScene != null)

            {
                parentScene.OnPopupClosed(this);
                onClosed?.Invoke();
                EventManager.OnInvokeNextButtonClickEvent();
            }

            Destroy(this.gameObject);
        }
    }
}
