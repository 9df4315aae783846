/*
 * Holds the fixed table of achievements and decides after each round which ones were earned,
 * reporting them through Social. A single lazily created instance keeps the codes known to be
 * unlocked, fed from two sides: CarregarDesbloqueadas, with what the platform sends after sign-in,
 * and the success callback of each report. VerificarDesempenho looks only at the given level's
 * entries not yet in that list, and does nothing while the user is signed out. A report that fails
 * leaves its code out, so the achievement is tried again after the next round that earns it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

/// <summary>
/// The fifteen achievements, five per level: stars earned, or points scored in a night round. Each is
/// reported once; those the platform took, or that the sign-in downloaded, are not reported again.
/// </summary>
public class ConquistasManager {

	private Conquista[] conquistas;
	/// <summary>
	/// Holds internal codes such as "monday", never platform IDs; CarregarDesbloqueadas maps
	/// between the two.
	/// </summary>
	private List<string> desbloqueadas = new List<string> ();

	private static ConquistasManager instance;

	public static ConquistasManager GetInstance ()
	{
		if (instance == null)
			instance = new ConquistasManager ();
		return instance;
	}

	ConquistasManager ()
	{
		conquistas = new Conquista[] {
			NovaConquista ("logistics_intern", "Porto", 1, GPGSIds.achievement_logistics_intern, TipoConquista.ESTRELAS),
			NovaConquista ("logistics_manager", "Porto", 3, GPGSIds.achievement_logistics_manager, TipoConquista.ESTRELAS),
			NovaConquista ("port_director", "Porto", 5, GPGSIds.achievement_port_director, TipoConquista.ESTRELAS),
			NovaConquista ("night_schedule", "Porto", 50, GPGSIds.achievement_night_schedule, TipoConquista.NOTURNO),
			NovaConquista ("24h_logistics", "Porto", 150, GPGSIds.achievement_24h_logistics, TipoConquista.NOTURNO),
			NovaConquista ("monday", "Shopping", 1, GPGSIds.achievement_monday, TipoConquista.ESTRELAS),
			NovaConquista ("wednesday", "Shopping", 3, GPGSIds.achievement_wednesday, TipoConquista.ESTRELAS),
			NovaConquista ("sunday", "Shopping", 5, GPGSIds.achievement_sunday, TipoConquista.ESTRELAS),
			NovaConquista ("friday_night", "Shopping", 50, GPGSIds.achievement_friday_night, TipoConquista.NOTURNO),
			NovaConquista ("saturday_night", "Shopping", 150, GPGSIds.achievement_saturday_night, TipoConquista.NOTURNO),
			NovaConquista ("gate_recruit", "BaseMilitar", 1, GPGSIds.achievement_gate_recruit, TipoConquista.ESTRELAS),
			NovaConquista ("guard_sergeant", "BaseMilitar", 3, GPGSIds.achievement_guard_sergeant, TipoConquista.ESTRELAS),
			NovaConquista ("base_commander", "BaseMilitar", 5, GPGSIds.achievement_base_commander, TipoConquista.ESTRELAS),
			NovaConquista ("sentry_time", "BaseMilitar", 50, GPGSIds.achievement_sentry_time, TipoConquista.NOTURNO),
			NovaConquista ("night_officer", "BaseMilitar", 150, GPGSIds.achievement_night_officer, TipoConquista.NOTURNO)
		};
	}

	static Conquista NovaConquista (string codigo, string nomeNivel, int valor, string codigoGoogleGames, TipoConquista tipo)
	{
		Conquista c = new Conquista ();
		c.codigo = codigo;
		c.nomeNivel = nomeNivel;
		c.valor = valor;
		c.codigoGoogleGames = codigoGoogleGames;
		c.tipo = tipo;
		return c;
	}

	/// <summary>
	/// Keeps the achievements that the platform already has complete.
	/// </summary>
	public void CarregarDesbloqueadas (IAchievement[] lista)
	{
		foreach (IAchievement a in lista) {
			foreach (Conquista c in conquistas) {
				// Every platform entry is compared with every achievement; it counts only when
				// completed and its ID equals the achievement's platform code, and a code already
				// listed is not added twice.
				if (a.completed && a.id.Equals (c.GetCodigoDaPlataformaSocial ()) && !desbloqueadas.Contains (c.codigo))
					desbloqueadas.Add (c.codigo);
			}
		}
	}

	public void VerificarDesempenho (string nomeNivel, bool noite, int pontos, int estrelas)
	{
		if (!Social.localUser.authenticated)
			return;
		foreach (Conquista c in conquistas) {
			if (!c.nomeNivel.Equals (nomeNivel) || desbloqueadas.Contains (c.codigo))
				continue;
			bool alcancou = false;
			switch (c.tipo) {
			case TipoConquista.ESTRELAS:
				// Stars count in any round, day or night: 3 stars in Porto reaches
				// logistics_intern (1) and logistics_manager (3), and both are reported in one
				// call.
				alcancou = estrelas >= c.valor;
				break;
			case TipoConquista.NOTURNO:
				// Points count only in a night round: 120 points at night reaches night_schedule
				// (50) but not 24h_logistics (150); the same 120 by day reaches neither.
				alcancou = noite && pontos >= c.valor;
				break;
			}
			if (alcancou)
				Reportar (c);
		}
	}

	void Reportar (Conquista c)
	{
		// 100 reports the achievement as complete. The code is stored only on success, and the
		// Contains check keeps two reports of one code, sent before the first answer, from adding
		// it twice.
		Social.ReportProgress (c.GetCodigoDaPlataformaSocial (), 100, (bool sucesso) => {
			if (sucesso && !desbloqueadas.Contains (c.codigo)) {
				desbloqueadas.Add (c.codigo);
				AnalyticsHelper.DesbloqueouConquista (c.codigo);
			}
		});
	}
}
