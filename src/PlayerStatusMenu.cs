using UnityEngine;

public class PlayerStatusMenu : PlayerStatus {

	/// <summary>
	/// Menu variant: inventory changes refresh only the menu's coin label. Economy mode caps the
	/// frame rate at 30 instead of 60.
	/// </summary>
	protected override void AlterouInventario ()
	{
		if (HUDHelperMenu.GetInstance ()) {
			HUDHelperMenu.GetInstance ().AtualizarMoedas (moedas + "");
		}
	}

	/// <summary>
	/// Delegates straight to PlayerInfo without calling Salvar.
	/// </summary>
	public void DesbloquearNivel (string nomeDoNivel)
	{
		playerInfo.DesbloquearNivel (nomeDoNivel);
	}

	public override void SetupModoEconomico (bool vl)
	{
		modoEconomico = vl;
		if (modoEconomico) {
			//colocar 30 fps
			Application.targetFrameRate = 30;
		} else {
			//colocar 60 fps
			Application.targetFrameRate = 60;
		}
	}

	protected override HUDHelper GetHUDHelper ()
	{
		return HUDHelperMenu.GetInstance ();
	}

}
