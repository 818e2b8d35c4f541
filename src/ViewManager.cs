using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages a collection of views and controls their visibility and transition between screens.
/// </summary>
/// <remarks>The ViewManager component organizes child GameObjects that have an associated View component,
/// ensuring that only the designated home screen is active at startup. It provides methods to open new screens and
/// close the current screen, allowing for screen transitions and navigation within a user interface. Use this class to
/// implement simple view or screen management in Unity projects, especially for applications with multiple panels or
/// menus. Child objects without a View component are ignored; views are not instantiated or destroyed by this manager.</remarks>
public class ViewManager : MonoBehaviour
{
    public enum ScreenType
    {
        None = 0,
        Screen1 = 1,
        Screen2 = 2,
        Screen3 = 3,
        Screen4 = 4,
        Screen5 = 5,
        Screen6 = 6
    }

    [SerializeField] private ScreenType homeScreen;

    /// <summary>
    /// The home screen is never pushed, so closing with an empty stack leaves it visible.
    /// </summary>
    private readonly Stack<View> _openScreens = new Stack<View>();
    /// <summary>
    /// Filled once in Awake; OpenScreen called before Awake would fail on a null list.
    /// </summary>
    private List<View> _views;

    private void Awake()
    {
        int childCount = transform.childCount;

        _views = new List<View>(childCount);

        for (var i = 0; i < childCount; i++)
        {
            // Only direct children are scanned; deeper descendants are never registered.
            View view = transform.GetChild(i).GetComponent<View>();

            if (view == null) continue;

            _views.Add(view);
            view.viewManager = this;
            // Every view sharing the home type starts active, and all others start hidden.
            view.gameObject.SetActive(view.screenType == homeScreen);
        }
    }

    /// <summary>
    /// Opens the specified screen and optionally closes the currently open screen before doing so.
    /// </summary>
    /// <remarks>If no screen matching the specified type is found, this method has no effect.</remarks>
    /// <param name="screenType">The type of screen to open. Only screens matching this type will be displayed.</param>
    /// <param name="closeCurrentScreen">true to close the current screen before opening the new one; otherwise, false.</param>
    public void OpenScreen(ViewManager.ScreenType screenType, bool closeCurrentScreen = false)
    {
        // Closing happens before the lookup, so the current screen is closed even if the requested
        // type has no view.
        if (closeCurrentScreen) CloseScreen();

        // Find returns the first match in child order, so duplicate types after it are
        // unreachable.
        View viewToOpen = _views.Find(viewTemp => viewTemp.screenType == screenType);

        if (viewToOpen == null) return;

        viewToOpen.gameObject.SetActive(true);

        // Reopening an already open view pushes it again, so it needs one close per open.
        _openScreens.Push(viewToOpen);
    }

    /// <summary>
    /// Closes the currently open view and hides its associated game object.
    /// </summary>
    /// <remarks>If no view is currently open, this method does nothing. The closed view is hidden but not
    /// destroyed. This method is typically used to return to the previous view in the navigation stack.</remarks>
    public void CloseScreen()
    {
        if (_openScreens.TryPop(out View viewToClose)) viewToClose.gameObject.SetActive(false);
    }
}
