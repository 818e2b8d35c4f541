/// <summary>
/// Base class with no state or behaviour; LoginViewModel derives from it.
/// </summary>
public class ViewModel {
    public ViewModel()
    {
    }
}
