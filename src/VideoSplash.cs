/*
 * Runs the start-up loading screen: it records scene index 0 in PlayerPrefs, then advances a
 * progress value while waiting for UserRegisterationManager to report user details, deck and token
 * ready. It then finishes the bar and loads build scene 1 asynchronously.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.UI;
using TMPro;

public class VideoSplash : MonoBehaviour
{
    public GameObject SplashTexture;
    public GameObject logoTexture;
    public GameObject blackBGTexture;
    private UserRegisterationManager userRegisteration;
    public Slider slider;
    public TextMeshProUGUI sliderValueText;
    private float seconds = 2.0f;

    // Start is called before the first frame update
    private void Start()
    {
        PlayerPrefs.SetInt("SceneIndex", 0);
        LoadMenu();
    }

    void LoadMenu()
    {
        StartCoroutine(LoadYourAsyncScene());
    }

    void StartFading()
    {
        SplashTexture.GetComponent<Animation>().Play("FadeinAnim");
        // The black background fades only when a logo is assigned.
        if (logoTexture != null)
        {
            logoTexture.GetComponent<Animation>().Play("FadeinAnim");
            blackBGTexture.GetComponent<Animation>().Play("FadeinBlackBGAnim");
        }
    }

    private IEnumerator LoadYourAsyncScene()
    {
        userRegisteration = UserRegisterationManager.instance;
        // The bar is hidden here, yet its value and percentage text are still updated below.
        slider.gameObject.SetActive(false);
        var animtime = 2f;
        var animationTime = 0f;
        
        // While not ready, progress is elapsed/50 (20% after 10 s, held at 100% by Lerp's clamp)
        // and animtime stays two seconds ahead. Once ready, the bar runs elapsed/animtime to full;
        // for example, readiness at 10 s shows 10/12 ≈ 83%, reaching 100% at 12 s.
        while (animtime > animationTime)
        {
            if (!userRegisteration)
            {
                userRegisteration = UserRegisterationManager.instance;
            }
            if (!userRegisteration || !userRegisteration.getUserDetail || !userRegisteration.Getdeck || !userRegisteration.Settoken)
            {
                animationTime += Time.deltaTime;
                var sliderValuee = animationTime / 50;
                slider.value = Mathf.Lerp(0, 1, sliderValuee);
                sliderValueText.text = (slider.value * 100).ToString("F0") + "%";
                animtime = animationTime + 2f;
                yield return null;
            }
            else
            {
                animationTime += Time.deltaTime;
                var sliderValuee = animationTime / animtime;

                slider.value = Mathf.Lerp(0, 1, sliderValuee);
                sliderValueText.text = (slider.value * 100).ToString("F0") + "%";
                yield return null;
            }
        }
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadSceneAsync(1);
    }
}
