/*
 * A vehicle slot that shows one randomly chosen model out of several helpers on each reset. The
 * coin icon moves to that model's coin point, and deactivation is forwarded to the active model.
 */
using UnityEngine;

public class VeiculoVariavel : Veiculo {

	public VeiculoVariavelHelper[] veiculos;
	VeiculoVariavelHelper veiculoAtivo;

	protected override void Start ()
	{
		base.Start ();
		if (LevelManager.EstaNoite ()) {
			foreach (VeiculoVariavelHelper v in veiculos) {
				v.AtivarFarois ();
			}
		}
	}

	public override void Reiniciar ()
	{
		base.Reiniciar ();
		if (veiculos.Length > 0) {
			// With an empty array, no model is chosen and veiculoAtivo keeps its previous value.
			veiculoAtivo = veiculos [Random.Range (0, veiculos.Length)];
			foreach (VeiculoVariavelHelper v in veiculos) {
				if (v == veiculoAtivo) {
					v.gameObject.SetActive (true);
					v.Ativar ();
				} else {
					v.gameObject.SetActive (false);
				}
			}
		}
		//configura a posicao da moeda caso haja um veiculo variavel e uma moeda no slot
		if (veiculoAtivo && icoDrop)
			icoDrop.transform.position = veiculoAtivo.GetPosMoeda ();
	}

	/// <summary>
	/// The model's inactive look and horn are applied before the base class handles the coin.
	/// </summary>
	public override void Desativar ()
	{
		if (veiculoAtivo) {
			veiculoAtivo.Desativar ();
		}
		base.Desativar ();
	}
}
