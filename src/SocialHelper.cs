using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

/// <summary>
/// Google Games sign-in, through PlayGamesPlatform behind Social. Once signed in, the achievements already
/// unlocked are downloaded into ConquistasManager, so only new ones are reported later.
/// </summary>
public static class SocialHelper {

	static bool conectando;
	static bool sincronizando;

	public static bool Conectando ()
	{
		return conectando;
	}

	public static bool Sincronizando ()
	{
		return sincronizando;
	}

	public static void Logar ()
	{
		PlayGamesPlatform.Activate ();
		conectando = true;
		Social.localUser.Authenticate ((bool sucesso) => {
			// A failed sign-in ends both states.
			if (sucesso) {
				sincronizando = true;
				Social.LoadAchievements (Sincronizou);
			}
			conectando = false;
		});
	}

	static void Sincronizou (IAchievement[] conquistas)
	{
		ConquistasManager.GetInstance ().CarregarDesbloqueadas (conquistas);
		sincronizando = false;
	}

	public static void Deslogar ()
	{
		PlayGamesPlatform.Instance.SignOut ();
	}

	public static void MostrarPlacarEspecifico (string codigo)
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI (codigo);
	}
}
