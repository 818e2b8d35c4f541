/*
 * Shows a count from LoginViewModel's live data: the button stores a random value there, and an
 * observer registered while enabled writes it to the label.
 */
using TMPro;
using UnityEngine;

public class LoginView : View
{
    [SerializeField] private TextMeshProUGUI countText;

    private LoginViewModel _loginViewModel;

    private void Awake()
    {
        print("On Awake");
    }

    void Start()
    {
    }

    public void OnClickBtnCount()
    {
        // The int Range excludes its upper bound, giving 10000 to 99999.
        _loginViewModel.CountLiveData.Data = Random.Range(1000 * 10, 1000 * 100);
    }

    private void OnLoginViewModelOnRxCount(int count)
    {
        countText.text = count.ToString();
    }

    private void OnEnable()
    {
        _loginViewModel.CountLiveData.Observe += OnLoginViewModelOnRxCount;
    }

    private void OnDisable()
    {
        _loginViewModel.CountLiveData.Observe -= OnLoginViewModelOnRxCount;
    }
}
