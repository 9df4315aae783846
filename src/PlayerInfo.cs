using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's saved data, one instance for the whole run, kept in PlayerPrefs as JSON. The level list
/// is handed out as it is, so changes made through it are saved by the next Salvar.
/// </summary>
[System.Serializable]
public class PlayerInfo {

	const string CHAVE = "PlayerInfo";
	//um jogador novo comeca com o primeiro nivel
	const string PRIMEIRO_NIVEL = "Porto";

	public int moedas;
	public int revives;
	public string ultimoDiaJogado;
	public PlayerOptions opcoes = new PlayerOptions ();
	public List<NivelInfo> niveisDesbloqueados = new List<NivelInfo> ();

	private static PlayerInfo instance;

	public static PlayerInfo GetInstance ()
	{
		if (instance == null) {
			if (PlayerPrefs.HasKey (CHAVE)) {
				instance = JsonUtility.FromJson<PlayerInfo> (PlayerPrefs.GetString (CHAVE));
			} else {
				instance = new PlayerInfo ();
				instance.DesbloquearNivel (PRIMEIRO_NIVEL);
			}
		}
		return instance;
	}

	public List<NivelInfo> GetNiveisDesbloqueados ()
	{
		return niveisDesbloqueados;
	}

	NivelInfo GetNivel (string nome)
	{
		foreach (NivelInfo nivel in niveisDesbloqueados) {
			if (nivel.nome.Equals (nome))
				return nivel;
		}
		return null;
	}

	public void DesbloquearNivel (string nome)
	{
		if (GetNivel (nome) == null) {
			NivelInfo nivel = new NivelInfo ();
			nivel.nome = nome;
			nivel.desbloqueado = true;
			niveisDesbloqueados.Add (nivel);
		}
	}

	public int GetPontuacaoMaxima (string nome)
	{
		NivelInfo nivel = GetNivel (nome);
		if (nivel == null)
			return 0;
		return nivel.recorde;
	}

	/// <summary>
	/// The record only goes up.
	/// </summary>
	public void AtualizarPlacaresDoNivel (string nome, int pontos)
	{
		NivelInfo nivel = GetNivel (nome);
		if (nivel != null && pontos > nivel.recorde)
			nivel.recorde = pontos;
	}

	public int GetMoedas () { return moedas; }
	public void SetMoedas (int vl) { moedas = vl; }
	public int GetRevives () { return revives; }
	public void SetRevives (int vl) { revives = vl; }
	public string GetUltimoDiaJogado () { return ultimoDiaJogado; }
	public void SetUltimoDiaJogado (string vl) { ultimoDiaJogado = vl; }

	public bool GetAudio () { return opcoes.audioOn; }
	public void SetAudio (bool vl) { opcoes.audioOn = vl; }
	public bool GetVibrate () { return opcoes.vibrateOn; }
	public void SetVibrate (bool vl) { opcoes.vibrateOn = vl; }
	public bool GetModoEconomico () { return opcoes.modoEconomico; }
	public void SetModoEconomico (bool vl) { opcoes.modoEconomico = vl; }
	public SystemLanguage GetIdioma () { return opcoes.idioma; }
	public void SetIdioma (SystemLanguage vl) { opcoes.idioma = vl; }

	public void Salvar ()
	{
		PlayerPrefs.SetString (CHAVE, JsonUtility.ToJson (this));
		PlayerPrefs.Save ();
	}
}
