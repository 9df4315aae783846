/*
 * Holds one leaderboard's codes, level name and value; the social code is the Google Games one.
 */
using UnityEngine;


public class Placar {
	public string codigo;
	public string nomeNivel;
	public int valor;
	public string codigoGoogleGames;
	public string codigoGameCenter;

	public string GetCodigoDaPlataformaSocial()
	{
		return codigoGoogleGames;
	}
}
