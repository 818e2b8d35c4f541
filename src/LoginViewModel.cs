/// <summary>
/// Exposes an integer LiveData; the readonly field keeps every subscriber on one instance.
/// </summary>
public class LoginViewModel : ViewModel {
    public readonly LiveData<int> CountLiveData = new LiveData<int>();

    public LoginViewModel(){
        
    }
}
