/// <summary>
/// Back closes the current screen; Next opens Screen6, passing false.
/// </summary>
public class Screen5 : View {
    public void OnClickBtnBack() {
        viewManager.CloseScreen();
    }

    public void OnClickBtnNext() {
        viewManager.OpenScreen(ViewManager.ScreenType.Screen6, false);
    }
}
