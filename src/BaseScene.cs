using System;
using UnityEngine;

/// <summary>
/// A scene's root script: opens popups from their Resources prefabs on the scene's canvas and keeps
/// the one currently open.
/// </summary>
public class BaseScene : MonoBehaviour
{
    [SerializeField] protected Canvas canvas;
    [HideInInspector] public GameObject currentPopup;

    protected virtual void Awake() { }

    protected virtual void Start() { }

    /// <summary>
    /// Instantiates the prefab Resources/&lt;name&gt; under the canvas (this object when none is set),
    /// makes it the current popup and hands its T component to onOpened. The flag some callers pass
    /// changes nothing here.
    /// </summary>
    public void OpenPopup<T>(string name, Action<T> onOpened, bool flag = false) where T : Popup
    {
        GameObject go = Instantiate(Resources.Load<GameObject>(name), canvas != null ? canvas.transform : transform, false);
        T popup = go.GetComponent<T>();
        popup.parentScene = this;
        currentPopup = go;
        onOpened?.Invoke(popup);
    }

    /// <summary>Closes the current popup, if one is open, as its own Close does.</summary>
    public void ClosePopup()
    {
        if (currentPopup == null) return;
        Popup popup = currentPopup.GetComponent<Popup>();
        if (popup != null) popup.Close();
        else Destroy(currentPopup);
        currentPopup = null;
    }

    /// <summary>Called by a popup of this scene when it closes.</summary>
    public void OnPopupClosed(Popup popup)
    {
        if (currentPopup == popup.gameObject) currentPopup = null;
    }
}
