/// <summary>
/// Back calls viewManager.CloseScreen; Next opens Screen5, passing false.
/// </summary>
public class Screen4 : View {
    public void OnClickBtnBack() {
        viewManager.CloseScreen();
    }

    public void OnClickBtnNext() {
        viewManager.OpenScreen(ViewManager.ScreenType.Screen5, false);
    }
}
