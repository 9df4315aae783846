// Stand-in for Google's AdMob SDK (GoogleMobileAds.Api): an interstitial loads at once, and showing it
// opens and closes it; it must be loaded again before the next show, and a destroyed one is done.
using System;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize (string appId) { }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class InterstitialAd
	{
		string unidade;
		bool carregado;

		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;

		public InterstitialAd (string adUnitId) { unidade = adUnitId; }

		public void LoadAd (AdRequest request)
		{
			carregado = true;
			if (OnAdLoaded != null) OnAdLoaded (this, EventArgs.Empty);
		}

		public bool IsLoaded () { return carregado; }

		/// <summary>Um anuncio destruido nao se mostra nem avisa mais ninguem.</summary>
		public void Destroy ()
		{
			carregado = false;
			OnAdLoaded = OnAdOpening = OnAdClosed = null;
		}

		public void Show ()
		{
			if (!carregado) return;
			carregado = false;
			Console.WriteLine ("ad: interstitial " + unidade + " shown, closed");
			if (OnAdOpening != null) OnAdOpening (this, EventArgs.Empty);
			if (OnAdClosed != null) OnAdClosed (this, EventArgs.Empty);
		}
	}
}
