/// <summary>
/// Stores a value and raises Observe with it after each assignment, even when the value is
/// unchanged.
/// </summary>
public class LiveData<T> {
    private T _data;
    public event System.Action<T> Observe;
    public T Data
    {
        get {
            return _data;
        }
        set {
            _data = value;
            if (Observe != null) {
                Observe.Invoke(_data);
            }
        }
    }
}
