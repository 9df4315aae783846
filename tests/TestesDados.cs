/*
 * Tests the saved player data and the online services. They check PlayerInfo's defaults, its save
 * and reload through PlayerPrefs, and the rules for high scores and unlocks. They also check which
 * achievements and leaderboard scores reach AnalyticsEvent.registrados and PlayGamesPlatform.
 * Reiniciar drops the PlayerInfo singleton, so the next GetInstance has to read back what Salvar
 * wrote. Conectar logs in and waits for the sync to finish before any achievement check runs.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class TestesDados : Base
{
	/// <summary>
	/// Clears the private static singleton so that GetInstance builds a new PlayerInfo instead of
	/// returning the cached one.
	/// </summary>
	static void Reiniciar ()
	{
		typeof (PlayerInfo).GetField ("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue (null, null);
	}

	[Fact]
	public void JogadorNovoESalvarECarregar ()
	{
		PlayerInfo p = PlayerInfo.GetInstance ();
		// A fresh player has no coins, no revives and no last-played date, and only Porto
		// unlocked.
		Assert.Equal ((0, 0, null), (p.GetMoedas (), p.GetRevives (), p.GetUltimoDiaJogado ()));
		Assert.Equal ((true, true, false, SystemLanguage.English), (p.GetAudio (), p.GetVibrate (), p.GetModoEconomico (), p.GetIdioma ()));
		Assert.Equal ("Porto", Assert.Single (p.GetNiveisDesbloqueados ()).nome);

		p.SetMoedas (120);
		p.SetRevives (2);
		p.SetUltimoDiaJogado ("12-12-2026");
		p.SetAudio (false);
		p.SetIdioma (SystemLanguage.Portuguese);
		p.DesbloquearNivel ("Shopping");
		// Index 1 is Shopping, because DesbloquearNivel appended it after Porto.
		p.GetNiveisDesbloqueados () [1].estrelas = 3;
		p.Salvar ();
		// Without this reset, q would be the same object as p, and the reload from PlayerPrefs
		// would go untested.
		Reiniciar ();
		PlayerInfo q = PlayerInfo.GetInstance ();
		Assert.NotSame (p, q);
		Assert.Equal ((120, 2, "12-12-2026", false, SystemLanguage.Portuguese), (q.GetMoedas (), q.GetRevives (), q.GetUltimoDiaJogado (), q.GetAudio (), q.GetIdioma ()));
		Assert.Equal (3, q.GetNiveisDesbloqueados ().Single (n => n.nome == "Shopping").estrelas);
	}

	[Fact]
	public void RecordeSoSobeEDesbloqueioUmaVezVistoPeloPlayerStatus ()
	{
		PlayerInfo p = PlayerInfo.GetInstance ();
		p.AtualizarPlacaresDoNivel ("Porto", 80);
		// A lower score of 30 does not replace the record of 80.
		p.AtualizarPlacaresDoNivel ("Porto", 30);
		Assert.Equal (80, p.GetPontuacaoMaxima ("Porto"));
		p.AtualizarPlacaresDoNivel ("Shopping", 30);
		// Shopping is still locked at this point, so its score is not kept.
		Assert.Equal (0, p.GetPontuacaoMaxima ("Shopping"));

		Menu ();
		p.DesbloquearNivel ("Shopping");
		// Unlocking the same level twice still counts it once: Porto plus Shopping gives 2.
		p.DesbloquearNivel ("Shopping");
		Assert.Equal (2, PlayerStatus.GetInstance ().GetTotalDeNiveisDesbloqueados ());
		Assert.True (PlayerStatus.GetInstance ().GetNivel ("Shopping").desbloqueado);
	}

	static int Reportadas (string codigo)
	{
		// Counts exact matches, so a test can tell one report of an achievement from a repeated
		// one.
		return AnalyticsEvent.registrados.Count (e => e == "achievement_unlocked achievement_id=" + codigo);
	}

	static void Conectar ()
	{
		SocialHelper.Logar ();
		// The login passes through a connecting step and a syncing step. The 2.6 s wait outlasts
		// both, and the assert confirms the sync is over.
		Esperar (2.6f);
		Assert.True (Social.localUser.authenticated && !SocialHelper.Sincronizando ());
	}

	[Fact]
	public void ConquistasPorTipoNivelESemRepetir ()
	{
		Cena ("Menu");
		ConquistasManager c = ConquistasManager.GetInstance ();
		// While not logged in, even a strong result reports nothing to analytics or to the
		// platform.
		c.VerificarDesempenho ("Porto", true, 200, 5);
		Assert.DoesNotContain (AnalyticsEvent.registrados, e => e.StartsWith ("achievement"));
		Assert.Empty (PlayGamesPlatform.Instance.conquistas);

		Conectar ();
		// With these arguments, only logistics_intern is earned.
		c.VerificarDesempenho ("Porto", false, 149, 2);
		Assert.Equal (new[] { "logistics_intern" }, AnalyticsEvent.registrados.Where (e => e.StartsWith ("achievement")).Select (e => e.Split ('=') [1]));
		// A better Porto round adds logistics_manager and night_schedule but not 24h_logistics.
		// logistics_intern stays at one report.
		c.VerificarDesempenho ("Porto", true, 149, 3);
		Assert.Equal ((1, 1, 1, 0), (Reportadas ("logistics_intern"), Reportadas ("logistics_manager"), Reportadas ("night_schedule"), Reportadas ("24h_logistics")));
		// This Shopping round earns sunday, saturday_night and monday. port_director, a Porto
		// achievement, is not reported.
		c.VerificarDesempenho ("Shopping", true, 150, 5);
		Assert.Equal ((0, 1, 1, 1), (Reportadas ("port_director"), Reportadas ("sunday"), Reportadas ("saturday_night"), Reportadas ("monday")));
		Assert.Equal (100, PlayGamesPlatform.Instance.conquistas [GPGSIds.achievement_saturday_night]);
	}

	[Fact]
	public void ConquistasBaixadasAoConectarNaoVoltam ()
	{
		Cena ("Menu");
		// The platform already holds this achievement at 100 before login. After connecting, the
		// game treats it as earned and does not report it again.
		PlayGamesPlatform.Instance.conquistas [GPGSIds.achievement_gate_recruit] = 100;
		Conectar ();
		ConquistasManager.GetInstance ().VerificarDesempenho ("BaseMilitar", false, 0, 1);
		Assert.Equal (0, Reportadas ("gate_recruit"));
	}

	[Fact]
	public void PlacarDeCadaNivel ()
	{
		// The order of Cenas.NIVEIS decides the order of this list: Porto, then the mall, then the
		// military base.
		Assert.Equal (new[] { GPGSIds.leaderboard_port_highscore, GPGSIds.leaderboard_mall_highscore, GPGSIds.leaderboard_militar_base_highscore },
			Cenas.NIVEIS.Select (PlacaresManager.GetCodDaPlataforma));
	}

	[Fact]
	public void RodadaConectadaReportaConquistaEPlacarUmaVez ()
	{
		Cena ("Menu");
		Conectar ();
		for (int i = 0; i < 2; i++) {
			Nivel ();
			// Each correct tap adds one point, so the two rounds end at 99+1=100 and 119+1=120.
			// The leaderboard keeps 120, and the achievement is logged only once.
			Um<PlayerStatusGame> ().AddPonto (99 + i * 20);
			Tocar (true);
			Tocar (false);
		}
		Assert.Single (Regex.Matches (Linhas (), "social: achievement " + GPGSIds.achievement_logistics_intern));
		Assert.Equal (1, Reportadas ("logistics_intern"));
		Assert.Equal (120, PlayGamesPlatform.Instance.placares [GPGSIds.leaderboard_port_highscore]);
	}
}
