/*
 * Loads and shows a full-screen AdMob interstitial unless the player has removed ads. Awake stores
 * the component as the static instance, reads the saved "RmvAds" flag and initializes the Mobile
 * Ads SDK, and Start keeps the object alive across scene loads. RequisitarAnuncio has to run
 * before MostrarAnuncio, because MostrarAnuncio reads anuncio. When the ad closes, the SDK close
 * event is passed on to AoFechar subscribers.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
    
public class InterstitialAdHelper : MonoBehaviour
{
    //Singleton
    private static InterstitialAdHelper instance;


    //Anuncio
    private InterstitialAd anuncio;
    private static string appId = "YOUR_ADMOB_APP_ID";
    private static string requestId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    //Evento e controles
    public delegate void FechouAnuncio();
    public event FechouAnuncio AoFechar;
    /// <summary>
    /// Static, so it is shared by every instance; the code here only ever sets it to true, so once
    /// ads are removed they stay off for the session.
    /// </summary>
    private static bool removeuAds;

    public static bool RemoveuAds()
    {
        return removeuAds;
    }

    public static void RemoverAds()
    {
        // Writes the flag and saves it at once, so a later Awake reads it back and removeuAds is
        // true from the start of the next session.
        PlayerPrefs.SetInt("RmvAds", 1);
        PlayerPrefs.Save();
        removeuAds = true;
    }

    public InterstitialAd GetAnuncio()
    {
        return anuncio;
    }

    //---------------------------------------------------

    private void Awake()
    {
        // Each Awake overwrites the stored instance, so GetInstance returns whichever component
        // woke last.
        instance = this;

        if (PlayerPrefs.HasKey("RmvAds") && PlayerPrefs.GetInt("RmvAds") == 1)
        {
            removeuAds = true;
        }


        MobileAds.Initialize(appId);
    }

    public static InterstitialAdHelper GetInstance()
    {
        return instance;
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }


    public void RequisitarAnuncio()
    {
        if (removeuAds) return;

        // Each call destroys the previous ad, replaces anuncio with a fresh one and attaches the
        // handlers to that new ad.
        if (anuncio != null) anuncio.Destroy();
        anuncio = new InterstitialAd(requestId);
        
        anuncio.OnAdLoaded += HandleOnAdLoaded;        
        anuncio.OnAdOpening += HandleOnAdOpened;
        anuncio.OnAdClosed += HandleOnAdClosed;        
        anuncio.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        // Builds a request with no extra targeting options.
        AdRequest request = new AdRequest.Builder().Build();
        anuncio.LoadAd(request);
    }

    public void MostrarAnuncio()
    {
        if (removeuAds) return;
        // If the ad has not finished loading, or failed to load, the call does nothing and no new
        // request is made here.
        if (anuncio.IsLoaded())
        {
            AnalyticsHelper.AnuncioFoiIniciado(false, UnityEngine.Analytics.AdvertisingNetwork.AdMob, "Tela de Pontos");
            anuncio.Show();
        }
	}

    //EVENTOS
    private void HandleOnAdLoaded(object sender, EventArgs args)
    {
    }

    private void HandleOnAdOpened(object sender, EventArgs args)
    {
    }

    private void HandleOnAdClosed(object sender, EventArgs args)
    {
        AoFechar();        
    }

    private void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
    }
}
