using UnityEngine;
/// <summary>
/// Provides a base class for scripts that require access to a view manager.
/// </summary>
/// <remarks>View derives from MonoBehaviour and adds a reference to a ViewManager, which is assigned by the parent
/// ViewManager when it awakes. This allows derived classes to easily interact with the view
/// management system. The viewManager field is hidden in the Unity Inspector to prevent accidental modification.
/// Screentype is used to identify the type of screen this View represents, allowing the ViewManager to manage different views accordingly.</remarks>
public class View : MonoBehaviour
{
    /// <summary>
    /// Compared with the manager's homeScreen in Awake, so only views whose type equals it start
    /// active.
    /// </summary>
    public ViewManager.ScreenType screenType;
    /// <summary>
    /// Set only for View components on direct children of a ViewManager.
    /// </summary>
    [HideInInspector] public ViewManager viewManager;
}
