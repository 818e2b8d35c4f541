/*
 * Drives the login UI on the splash scene. In "SplashScene", Start shows the login options if
 * UserDataManager reports a wallet login tap. Two seconds later HandleLoginButton hides the login
 * button for a user who is already logged in; when no wallet tap is set, it shows the button and
 * hides the options instead. ChangeTestUIScreen cycles through MainCanvasObj, keeping exactly one
 * entry active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreenUiController : MonoBehaviour
{
    public List<GameObject> MainCanvasObj = new List<GameObject>();

    public GameObject loginButtonParent;

    public GameObject tempobj;

    public GameObject loginOptionParent;

    public static bool WalletLogin;

    public int screenCount;

    private void Start()
    {
        Debug.Log(Application.persistentDataPath);
        if (SceneManager.GetActiveScene().name == "SplashScene")
        {
            if (UserDataManager.Instance.WalletLoginTap)
            {
                loginOptionParent?.SetActive(value: true);
                loginButtonParent?.SetActive(value: false);
            }
            // Invoke looks up HandleLoginButton by its string name, so renaming the method breaks
            // this delayed call.
            Invoke("HandleLoginButton", 2f);
        }
    }

    public void HandleLoginButton()
    {
        // Without the button there is nothing to toggle, so the option panel is left alone too.
        if (loginButtonParent == null)
        {
            return;
        }
        if (UserDataManager.Instance.alreadyLogin)
        {
            loginButtonParent?.SetActive(value: false);
            return;
        }
        Debug.Log("==> UserDataManager.Instance.WalletLoginTap : " + UserDataManager.Instance.WalletLoginTap);
        if (!UserDataManager.Instance.WalletLoginTap)
        {
            loginButtonParent?.SetActive(value: true);
            loginOptionParent?.SetActive(value: false);
        }
    }

    private void OnObject()
    {
    }

    private void Update()
    {
        Input.GetKeyDown(KeyCode.Space);
    }

    public void ChangeTestUIScreen()
    {
        // Wraps to 0 after the last entry; with three entries, successive calls show index 1, 2,
        // then 0. An empty list only resets the counter.
        screenCount++;
        if (screenCount >= MainCanvasObj.Count)
        {
            screenCount = 0;
        }
        for (int i = 0; i < MainCanvasObj.Count; i++)
        {
            if (i == screenCount)
            {
                MainCanvasObj[i].gameObject.SetActive(value: true);
            }
            else
            {
                MainCanvasObj[i].gameObject.SetActive(value: false);
            }
        }
    }
}
