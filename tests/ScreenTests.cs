/*
 * Checks screen navigation driven by ViewManager. It builds a manager with six screen views under
 * it, clicks Next from Screen1 through Screen5, then clicks Back on Screen6 and Screen5. After
 * each phase it asserts which screen objects are active.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
    // B1: Next on Screen1…5 opens the next screen, Back closes the current one.
    [Fact]
    public void NextWalksToScreen6AndBackClosesTheCurrentScreen()
    {
        Engine.Fresh();
        var screens = new View[6];
        Host.Load(() =>
        {
            var manager = new GameObject("Views").AddComponent<ViewManager>();
            // homeScreen is a non-public instance field, so it is set through reflection. The
            // first assertion, that only Screen1 is active, depends on this value.
            typeof(ViewManager).GetField("homeScreen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(manager, ViewManager.ScreenType.Screen1);
            System.Type[] types = { typeof(Screen1), typeof(Screen2), typeof(Screen3), typeof(Screen4), typeof(Screen5), typeof(Screen6) };
            for (int i = 0; i < 6; i++)
            {
                var go = new GameObject("Screen" + (i + 1));
                go.transform.SetParent(manager.transform);
                screens[i] = (View)go.AddComponent(types[i]);
                // The cast uses i + 1, so each screen's type value is one above its array index,
                // in the same order as the types array.
                screens[i].screenType = (ViewManager.ScreenType)(i + 1);
            }
        });
        Assert.Equal(new[] { true, false, false, false, false, false }, System.Array.ConvertAll(screens, s => s.gameObject.activeSelf));

        ((Screen1)screens[0]).OnClickBtnNext();
        ((Screen2)screens[1]).OnClickBtnNext();   // closes Screen2 as it opens Screen3
        ((Screen3)screens[2]).OnClickBtnNext();
        ((Screen4)screens[3]).OnClickBtnNext();
        ((Screen5)screens[4]).OnClickBtnNext();
        // After the Next chain only Screen2 is expected to be inactive, as the comment on its Next
        // call says. Screens 1 and 3 to 6 stay active.
        Assert.Equal(new[] { true, false, true, true, true, true }, System.Array.ConvertAll(screens, s => s.gameObject.activeSelf));

        ((Screen6)screens[5]).OnClickBtnBack();
        ((Screen5)screens[4]).OnClickBtnBack();
        Assert.False(screens[5].gameObject.activeSelf);
        Assert.False(screens[4].gameObject.activeSelf);
        Assert.True(screens[3].gameObject.activeSelf);
    }
}
