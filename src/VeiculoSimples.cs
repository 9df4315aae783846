/*
 * A single-model vehicle that gets a random paint on each reset and turns its headlights on at
 * night. Deactivating it swaps in the inactive material and sometimes sounds the horn before the
 * coin-drop handling.
 */
using UnityEngine;

public class VeiculoSimples : Veiculo {

	public Material[] matAtivo;
	public Material matDesativado;
	public GameObject farois;
	public Renderer veiculoMesh;

	public AudioSource audioSrc;
	public float pitchBuzina = 1;

	protected override void Start ()
	{
		base.Start ();
		if (LevelManager.EstaNoite () && farois)
			farois.SetActive (true);
	}

	public override void Reiniciar ()
	{
		base.Reiniciar ();
		// matAtivo must have at least one material, or indexing fails.
		veiculoMesh.material = matAtivo[Random.Range (0, matAtivo.Length)];
	}

	public override void Desativar ()
	{
		veiculoMesh.material = matDesativado;
		if (audioSrc) {
			// Integer range 0..9, so the horn plays in about 1 of 10 deactivations, with the pitch
			// varied by up to ±0.05.
			int numeroDaBuzina = Random.Range (0, 10);
			if (numeroDaBuzina == 0) {
				audioSrc.pitch = Random.Range (pitchBuzina - 0.05f, pitchBuzina + 0.05f);
				audioSrc.Play ();
			}
		}
		base.Desativar ();
	}
}
