/*
 * Opens external web pages. A left click picks a marketplace page by the GameObject's name. Other
 * public methods open the update download page for the current platform, or a fuel shop page
 * chosen by the testnet setting and the account type.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class openNFTURL : MonoBehaviour,IPointerClickHandler
{
   

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only the left button does anything. Right and middle clicks are ignored.
        if (eventData.button == PointerEventData.InputButton.Left) 
        {
            // The three name checks are independent. An object with any other name opens nothing.
            if (gameObject.name == "ULTRAMAN")
            {
                Application.OpenURL("https://v1.marketplace.example/collection-details/62113e1774d1af3e04bc313d/0x91D7742f1e44bA6CDA5DE2a1590858d20876226CTT");
            }
                
            if (gameObject.name == "ASTROBOY")
            {
                Application.OpenURL("https://marketplace.example/collection/BSC/0x47f2d74B5180eA8c1566d1573D7B3F2b7EB1A170");
            }
                
            if (gameObject.name == "ALPHAPASS")
            {
                Application.OpenURL("https://marketplace.example/collection/BSC/0xE737d5A35A41fFd6072503BCA9C3013632287305");
            }
                
        }
    }

    public void BuildUpadateLink()
    {
        // Editor and player builds share a page on each platform. Any platform other than macOS or
        // Windows opens nothing.
        if (Application.platform == RuntimePlatform.OSXEditor 
            || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Application.OpenURL("https://updates.example/mac");
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor 
            || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            Application.OpenURL("https://updates.example/win");
        }
    }
    /// <summary>
    /// Opens the Windows page whatever platform is running.
    /// </summary>
    public void WindowsBuildUpadateLink()
    {
        Application.OpenURL("https://updates.example/win");
    }

    public void BuyFuel()
    {
        var projectSetting = ProjectSetting.Singleton;
        // Four pages are possible: the testnet or live shop, each with a buy page for web2 users
        // and a swap page for everyone else.
        if (projectSetting.IsTestnet())
        {
            if (UserStatics.isWeb2User)
            {
                Application.OpenURL("https://temp.shop.example/buyfuel");
            }
            else
            {
                Application.OpenURL("https://temp.shop.example/swapfuel");
            }
        }
        else
        {
            if (UserStatics.isWeb2User)
            {
                Application.OpenURL("https://shop.example/buyfuel");
            }
            else
            {
                Application.OpenURL("https://shop.example/swapfuel");
            }
        }
    }
}
