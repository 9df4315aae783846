public class Conquista {

	public string codigo;
	public string nomeNivel;
	public int valor;
	public string codigoGoogleGames;
	public string codigoGameCenter;
	public TipoConquista tipo;
	
	public string GetCodigoDaPlataformaSocial ()
	{
		string cod = codigo;
		#if GPGAMES
		cod = codigoGoogleGames;
		#elif GAMECENTER
		cod = codigoGameCenter;
		#endif
		return cod;
	}

}
