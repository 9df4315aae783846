/*
 * Game-scene status that adds the current score and the level's best score, and counts coins
 * collected since the match began. Every inventory or score change refreshes the game HUD.
 * FinalizarPartida persists the results once and then removes the component.
 */
using UnityEngine;

public class PlayerStatusGame : PlayerStatus {

	private int pontuacao;
	private int pontuacaoMaxima;
	
	private NivelInfo nivelAtivo;
	private int moedasColetadas;
	private int moedasInit;
	private bool finalizouPartida;

	/// <summary>
	/// The best score and active level are read before base.Start, so its AlterouInventario call
	/// already shows the record. At that call moedasInit is still 0, so moedasColetadas briefly
	/// equals moedas. It is reset to 0 right after.
	/// </summary>
	protected override void Start ()
	{
		pontuacaoMaxima = playerInfo.GetPontuacaoMaxima (LevelManager.GetNomeDoNivel ());
		nivelAtivo = GetNivel (LevelManager.GetNomeDoNivel ());
		base.Start ();
		// Baseline for collected coins: starting with 50 and reaching 80 gives moedasColetadas 30.
		moedasInit = moedas;
		moedasColetadas = 0;
	}

	public NivelInfo GetNivelAtivo ()
	{
		return nivelAtivo;
	}

	public void AddPonto (int vl)
	{
		pontuacao += vl;
		// Routed through AlterouInventario so the score label updates along with the coins.
		AlterouInventario ();
	}

	public int GetPontuacao ()
	{
		return pontuacao;
	}

	public int GetPontuacaoMaxima ()
	{
		return pontuacaoMaxima;
	}

	public void FinalizarPartida (string nomeDoNivel, int estrelasIneditas, MotivoGameOver motivo)
	{
		if (finalizouPartida)
			return;
		// The flag makes repeated calls return early, and it also stops AlterouInventario from
		// touching the HUD afterwards.
		finalizouPartida = true;
		playerInfo.SetMoedas (moedas);
		playerInfo.SetRevives (revives);
		playerInfo.AtualizarPlacaresDoNivel (nomeDoNivel, pontuacao);
		playerInfo.Salvar ();
		if (HUDHelperGame.GetInstance ())
			HUDHelperGame.GetInstance ().PreencheTelaFinal (pontuacao, moedasColetadas, estrelasIneditas, motivo);
		// Removes only this component, not its GameObject.
		Destroy (this);
	}

	protected override void AlterouInventario ()
	{
		if (finalizouPartida)
			return;
		moedasColetadas = moedas - moedasInit;
		if (HUDHelperGame.GetInstance ()) {
			HUDHelperGame.GetInstance ().AtualizarMoedas (moedas + "");
			HUDHelperGame.GetInstance ().AtualizarAcertos (pontuacao + "");
			HUDHelperGame.GetInstance ().AtualizarRecorde (pontuacaoMaxima + "");
		}
	}

	protected override HUDHelper GetHUDHelper ()
	{
		return HUDHelperGame.GetInstance ();
	}

	public int GetMoedasColetadas ()
	{
		return moedasColetadas;
	}

}
