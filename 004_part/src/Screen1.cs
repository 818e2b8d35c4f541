/// <summary>
/// Both handlers are empty, so neither button changes the screen here.
/// </summary>
public class Screen1 : View {
    public void OnClickBtnBack() {
    }

    public void OnClickBtnNext() {
    }
}
