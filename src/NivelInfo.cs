/// <summary>
/// One level's progress, saved with PlayerInfo.
/// </summary>
[System.Serializable]
public class NivelInfo {
	public string nome;
	public int recorde;
	public int estrelas;
	public bool desbloqueado;
}
