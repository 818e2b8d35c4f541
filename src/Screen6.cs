/// <summary>
/// The last screen: it only goes back.
/// </summary>
public class Screen6 : View {
    public void OnClickBtnBack() {
        viewManager.CloseScreen();
    }
}
