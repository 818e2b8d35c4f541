using UnityEngine;
using UnityEngine.SceneManagement;


public class clickonwalletButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void WalletLoginClicked(){
        Debug.Log("wallet login clicked");
        // The flag is set before the scene change so the authentication flow can tell it came from
        // the wallet button.
        UserDataManager.Instance.WalletLoginTap = true;
        SceneManager.LoadScene("AuthenticationKit");
       

    }
}
