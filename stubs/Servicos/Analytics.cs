// Stand-in for Unity Analytics (UnityEngine.Analytics): each standard or custom event is recorded with its
// parameters, in order, and printed; nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	/// <summary>
	/// StoreType holds only Soft here; Unity's also has Premium.
	/// </summary>
	public enum StoreType { Soft }
	public enum AdvertisingNetwork { AdMob, Unity, UnityAds }
	public enum AuthorizationNetwork { Google }
	public enum ShareType { TextOnly }
	public enum SocialNetwork { Twitter }

	public static class AnalyticsEvent
	{
		/// <summary>Cada evento numa linha: nome e parametros.</summary>
		public static readonly List<string> registrados = new List<string> ();

		/// <summary>
		/// Events are only added to registrados and printed; unlike Unity Analytics, nothing
		/// reaches the service, and these methods return void where Unity's return an
		/// AnalyticsResult.
		/// </summary>
		static void Registrar (string evento, IDictionary<string, object> parametros)
		{
			string linha = evento;
			if (parametros != null && parametros.Count > 0)
				linha += " " + string.Join (", ", parametros.Select (p => p.Key + "=" + p.Value));
			registrados.Add (linha);
			Console.WriteLine ("analytics: " + linha);
		}

		static Dictionary<string, object> Anuncio (bool recompensado, AdvertisingNetwork rede, string local)
		{
			return new Dictionary<string, object> { { "rewarded", recompensado }, { "network", rede }, { "placement_id", local } };
		}

		public static void ScreenVisit (string screenName) { Registrar ("screen_visit", new Dictionary<string, object> { { "screen_name", screenName } }); }
		public static void StoreOpened (StoreType storeType) { Registrar ("store_opened", new Dictionary<string, object> { { "type", storeType } }); }
		public static void StoreItemClick (StoreType storeType, string itemId) { Registrar ("store_item_click", new Dictionary<string, object> { { "type", storeType }, { "item_id", itemId } }); }
		public static void AdOffer (bool rewarded, AdvertisingNetwork network, string placementId) { Registrar ("ad_offer", Anuncio (rewarded, network, placementId)); }
		public static void AdStart (bool rewarded, AdvertisingNetwork network, string placementId) { Registrar ("ad_start", Anuncio (rewarded, network, placementId)); }
		public static void AdComplete (bool rewarded, AdvertisingNetwork network, string placementId) { Registrar ("ad_complete", Anuncio (rewarded, network, placementId)); }
		public static void AdSkip (bool rewarded, AdvertisingNetwork network, string placementId) { Registrar ("ad_skip", Anuncio (rewarded, network, placementId)); }
		public static void UserSignup (AuthorizationNetwork authorizationNetwork) { Registrar ("user_signup", new Dictionary<string, object> { { "authorization_network", authorizationNetwork } }); }
		public static void LevelStart (string levelName) { Registrar ("level_start", new Dictionary<string, object> { { "level_name", levelName } }); }
		public static void LevelFail (string levelName) { Registrar ("level_fail", new Dictionary<string, object> { { "level_name", levelName } }); }
		public static void LevelComplete (string levelName) { Registrar ("level_complete", new Dictionary<string, object> { { "level_name", levelName } }); }
		public static void LevelQuit (string levelName) { Registrar ("level_quit", new Dictionary<string, object> { { "level_name", levelName } }); }
		public static void SocialShare (ShareType shareType, SocialNetwork socialNetwork) { Registrar ("social_share", new Dictionary<string, object> { { "share_type", shareType }, { "social_network", socialNetwork } }); }

		public static void AchievementUnlocked (string achievementId, IDictionary<string, object> eventData = null)
		{
			var parametros = new Dictionary<string, object> { { "achievement_id", achievementId } };
			if (eventData != null)
				foreach (var p in eventData) parametros [p.Key] = p.Value;
			Registrar ("achievement_unlocked", parametros);
		}

		public static void Custom (string customEventName, IDictionary<string, object> eventData = null) { Registrar (customEventName, eventData); }
	}
}
