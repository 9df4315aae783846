/*
 * Holds the player's coins, revives, options and unlocked levels in memory during a scene, and
 * persists them through the PlayerInfo singleton. Awake copies every value out of PlayerInfo, and
 * the Salvar methods write fields back and call Salvar on it. Nothing is saved automatically.
 * Changes to coins or revives call the virtual AlterouInventario hook, which subclasses use to
 * refresh their HUD. GetHUDHelper lets AddMoedas animate the gain.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStatus : MonoBehaviour {

	protected PlayerInfo playerInfo;
	protected int moedas;
	protected int revives;
	string ultimoDiaJogado;
	public bool vibrar;
	protected bool somLigado;
	public bool modoEconomico;
	public SystemLanguage idioma;
	private List<NivelInfo> niveisDesbloqueados;

	/// <summary>
	/// Each Awake overwrites this, so the most recently awakened component is the one returned.
	/// </summary>
	private static PlayerStatus instance;

	public static PlayerStatus GetInstance (){
		return instance;
	}

	protected virtual void Awake ()
	{
		instance = this;
		playerInfo = PlayerInfo.GetInstance ();
		niveisDesbloqueados = playerInfo.GetNiveisDesbloqueados ();
		moedas = playerInfo.GetMoedas ();
		revives = playerInfo.GetRevives ();
		ultimoDiaJogado = playerInfo.GetUltimoDiaJogado ();
		vibrar = playerInfo.GetVibrate ();
		somLigado = playerInfo.GetAudio ();
		// The volume follows the flag only here. SetSom changes the field but leaves
		// AudioListener.volume as it is.
		if(somLigado)
			AudioListener.volume = 1;
		else
			AudioListener.volume = 0;
		idioma = playerInfo.GetIdioma ();
		// This is a virtual call, so a subclass override (such as the menu's frame-rate setting)
		// runs during Awake.
		SetupModoEconomico(playerInfo.GetModoEconomico ());
	}

	protected virtual void Start ()
	{
		AlterouInventario ();
	}

	/// <summary>
	/// Kept in memory only; SalvarSomenteOpcoes writes it to PlayerInfo.
	/// </summary>
	public void SetIdioma (SystemLanguage i)
	{
		idioma = i;
	}
	public SystemLanguage GetIdioma ()
	{
		return idioma;
	}

	public void SetUltimoDiaJogado (string vl)
	{
		ultimoDiaJogado = vl;
		playerInfo.SetUltimoDiaJogado (ultimoDiaJogado);
	}
	public string GetUltimoDiaJogado ()
	{
		return ultimoDiaJogado;
	}

	public virtual void SetupModoEconomico (bool vl)
	{
		modoEconomico = vl;
	}

	public void SetSom (bool vl)
	{
		somLigado = vl;
	}
	public bool GetSom ()
	{
		return somLigado;
	}
	
	public void AddMoedas (int vl, bool animar)
	{
		moedas += vl;
		AlterouInventario ();
		if (animar) {
			HUDHelper helper = GetHUDHelper ();
			// The animation starts from the previous total: with 100 coins, adding 20 gives 120,
			// and the helper is called with (100, 20).
			if (helper != null)
				helper.AnimarAdicaoDeMoedas (moedas - vl, vl);
		}
	}
	public int GetMoedas ()
	{
		return moedas;
	}
	public void RemoverMoedas (int vl)
	{
		moedas -= vl;
		// Clamped at zero: 5 coins minus 8 leaves 0, not -3.
		if (moedas < 0)
			moedas = 0;
		AlterouInventario ();
	}

	public void AddRevive (int vl)
	{
		revives += vl;
		AlterouInventario ();
	}
	public int GetRevives ()
	{
		return revives;
	}
	public void RemoverRevives (int vl)
	{
		revives -= vl;
		if (revives < 0)
			revives = 0;
		AlterouInventario ();
	}

	public NivelInfo GetNivel (string nomeDoNivel)
	{
		// A null or empty name returns null without searching. Only unlocked levels are searched,
		// and the first name match wins.
		if (nomeDoNivel != null && !nomeDoNivel.Equals (string.Empty)) {
			foreach(NivelInfo nivel in niveisDesbloqueados) {
				if (nivel.nome.Equals (nomeDoNivel))
					return nivel;
			}
		}
		return null;
	}

	public int GetTotalDeNiveisDesbloqueados ()
	{
		return niveisDesbloqueados.Count;
	}
	

	protected virtual void AlterouInventario ()
	{
	}

	protected virtual HUDHelper GetHUDHelper ()
	{
		return null;
	}

	public void SalvarSomenteInventario ()
	{
		playerInfo.SetMoedas (moedas);
		playerInfo.SetRevives (revives);
		playerInfo.Salvar ();
	}

	public void SalvarSomenteOpcoes ()
	{
		playerInfo.SetAudio (somLigado);
		playerInfo.SetModoEconomico (modoEconomico);
		playerInfo.SetVibrate (vibrar);
		playerInfo.SetIdioma (idioma);
		playerInfo.Salvar ();
	}
	
	public void AdicionarItemAoInventorio (TipoItemInventario tipo, int quantidade)
	{
		// Only coins and revives are added and saved. Coins are also animated, and any other type
		// changes nothing and skips the save.
		bool salvar = true;
		switch (tipo) {
		case TipoItemInventario.MOEDAS:
			AddMoedas (quantidade, true);
			break;
		case TipoItemInventario.REVIVES:
			AddRevive (quantidade);
			break;
		default:
			salvar = false;
			break;
		}
		if (salvar)
			SalvarSomenteInventario();
	}

}
