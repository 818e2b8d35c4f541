/// <summary>
/// Back calls viewManager.CloseScreen; Next opens Screen4, passing false.
/// </summary>
public class Screen3 : View {
    public void OnClickBtnBack() {
        viewManager.CloseScreen();
    }

    public void OnClickBtnNext() {
        viewManager.OpenScreen(ViewManager.ScreenType.Screen4, false);
    }
}
