/*
 * Maps each level name to its leaderboard and reports round scores to it through Social, using a
 * single lazily created instance.
 */
using UnityEngine;

/// <summary>
/// One leaderboard per level; scores are reported only while signed in.
/// </summary>
public class PlacaresManager {

	private Placar[] placares;

	private static PlacaresManager instance;

	public static PlacaresManager GetInstance ()
	{
		if (instance == null)
			instance = new PlacaresManager ();
		return instance;
	}

	PlacaresManager ()
	{
		placares = new Placar[] {
			NovoPlacar ("port_highscore", "Porto", GPGSIds.leaderboard_port_highscore),
			NovoPlacar ("mall_highscore", "Shopping", GPGSIds.leaderboard_mall_highscore),
			NovoPlacar ("militar_base_highscore", "BaseMilitar", GPGSIds.leaderboard_militar_base_highscore)
		};
	}

	static Placar NovoPlacar (string codigo, string nomeNivel, string codigoGoogleGames)
	{
		Placar p = new Placar ();
		p.codigo = codigo;
		p.nomeNivel = nomeNivel;
		p.codigoGoogleGames = codigoGoogleGames;
		return p;
	}

	/// <summary>
	/// Static, so callers need no instance; a level name with no leaderboard gives null.
	/// </summary>
	public static string GetCodDaPlataforma (string nomeNivel)
	{
		foreach (Placar p in GetInstance ().placares) {
			if (p.nomeNivel.Equals (nomeNivel))
				return p.GetCodigoDaPlataformaSocial ();
		}
		return null;
	}

	public void AtualizarPlacar (string nomeNivel, int pontos)
	{
		// A signed-out score is dropped, not kept, and the callback ignores the answer, so a
		// refused report is never sent again.
		if (!Social.localUser.authenticated)
			return;
		Social.ReportScore (pontos, GetCodDaPlataforma (nomeNivel), (bool sucesso) => { });
	}
}
