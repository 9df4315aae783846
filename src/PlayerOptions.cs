using UnityEngine;

[System.Serializable]
public class PlayerOptions {
	public SystemLanguage idioma;
	public bool audioOn;
	public bool vibrateOn;
	public bool modoEconomico;

	/// <summary>
	/// Defaults used when nothing is saved: sound and vibration on, battery saver off, language
	/// follows the system if English or Portuguese.
	/// </summary>
	public PlayerOptions ()
	{
		audioOn = true;
		vibrateOn = true;
		modoEconomico = false;
		//pegar o idioma padrao do sistema e atribuir caso seja um idioma que o MegaAnimal suporte
		if (Application.systemLanguage == SystemLanguage.English || Application.systemLanguage == SystemLanguage.Portuguese) {
			idioma = Application.systemLanguage;
		} else {
			idioma = SystemLanguage.English;
		}
	}

}
