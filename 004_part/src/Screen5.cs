public class Screen5 : View {
    public void OnClickBtnBack() {
        viewManager.CloseScreen();
    }

    /// <summary>
    /// Left empty, so the chain stops here and nothing opens Screen6.
    /// </summary>
    public void OnClickBtnNext() {
    }
}
