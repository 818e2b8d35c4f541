/// <summary>
/// Declares no button handlers, so this screen has no back or next.
/// </summary>
public class Screen6 : View {
}
