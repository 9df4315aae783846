/*
 * Runs the splash screen. It shows a random splash image, requests an ad, logs in to the social
 * service if enabled, applies the shadow setting and starts push notifications. Then it fills a
 * progress bar over duracao seconds and loads the Menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Splash : MonoBehaviour
{
    public Image barra; 
    public float duracao = 3f;
    private float pct;
    public Image imgSplash;
    public Sprite[] telasSplash;


    // Use this for initialization
    void Start()
    {
        pct = 0;

        if (telasSplash != null && telasSplash.Length > 0) {
            // Random.Range with int arguments leaves out the maximum, so the index runs from 0 to
            // Length-1.
            Sprite splash = telasSplash[Random.Range(0,telasSplash.Length)];
            if (splash && imgSplash) {
                imgSplash.sprite = splash;
            }
        }

        // Reads the Android SDK_INT through JNI; below API 21 the splash lasts 5 seconds instead
        // of duracao.
        AndroidJavaClass clazz = new AndroidJavaClass("android.os.Build$VERSION");
        int codigoVersao = clazz.GetStatic<int>("SDK_INT");
        clazz.Dispose();
        if (codigoVersao < 21)
        {
            duracao = 5;
        }

        InterstitialAdHelper helperAd = InterstitialAdHelper.GetInstance();
        if (helperAd != null)
        {
            helperAd.RequisitarAnuncio();
        }


        // Logs in only if the "Social" preference was saved as 1.
        if (PlayerPrefs.HasKey("Social") && PlayerPrefs.GetInt("Social") == 1)
        {
            SocialHelper.Logar();
        }

        StartCoroutine(CarregarJogo());

        SombrasHelper.Setup();


        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
          .HandleNotificationOpened(HandleNotificationOpened)
          .EndInit();
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }

    IEnumerator CarregarJogo()
    {
        while (pct < 1)
        {
            barra.fillAmount = pct;
            // Each frame adds its share of duracao; at 3 s and 60 fps that is about 0.0056, which
            // reaches 1 after about 180 frames.
            pct += Time.deltaTime / duracao;
            yield return new WaitForEndOfFrame();
        }

        // Clamps to 1 so the bar shows full even when the last step overshoots.
        pct = 1;
        barra.fillAmount = pct;

        
        SceneManager.LoadScene("Menu");
    }

}
