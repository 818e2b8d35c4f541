/// <summary>
/// Back button handler calls viewManager.CloseScreen; Next opens Screen2, passing false.
/// </summary>
public class Screen1 : View {
    public void OnClickBtnBack() {
        viewManager.CloseScreen();
    }

    public void OnClickBtnNext() {
        viewManager.OpenScreen(ViewManager.ScreenType.Screen2, false);
    }
}
