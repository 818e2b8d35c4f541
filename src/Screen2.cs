/// <summary>
/// Back calls viewManager.CloseScreen; Next opens Screen3 and, unlike the other screens here,
/// passes true.
/// </summary>
public class Screen2 : View {

    public void OnClickBtnBack() {
        viewManager.CloseScreen();
    }

    public void OnClickBtnNext() {
        viewManager.OpenScreen(ViewManager.ScreenType.Screen3, true);
    }
}
