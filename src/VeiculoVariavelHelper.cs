/*
 * Controls one model inside a variable vehicle: headlights, random paint, the inactive material,
 * the horn and the coin anchor point.
 */
using UnityEngine;

public class VeiculoVariavelHelper : MonoBehaviour {

	public GameObject farois;
	public Renderer[] meshesVeiculo;
	public Material[] matAtivoLista;
	public Material materialInativo;
	public Transform posicaoMoeda;

	public AudioSource audioSrc;
	public float pitchBuzina = 1;

	public void AtivarFarois ()
	{
		if (farois)
			farois.SetActive (true);
	}

	public void Ativar ()
	{
		gameObject.SetActive (true);
		// Each renderer draws its own random material, so parts of one vehicle can differ. With no
		// material list, the current materials stay.
		if (matAtivoLista != null && matAtivoLista.Length > 0) {
			foreach (Renderer r in meshesVeiculo) {
				r.material = matAtivoLista [Random.Range (0, matAtivoLista.Length)];
			}
		}
	}

	public void Desativar ()
	{
		foreach (Renderer r in meshesVeiculo) {
			r.material = materialInativo;
		}
		if (audioSrc) {
			// Same odds as the simple vehicle: a horn in about 1 of 10 deactivations, with the
			// pitch within ±0.05 of pitchBuzina.
			int numeroDaBuzina = Random.Range (0, 10);
			if (numeroDaBuzina == 0) {
				audioSrc.pitch = Random.Range (pitchBuzina - 0.05f, pitchBuzina + 0.05f);
				audioSrc.Play ();
			}
		}
	}

	public Vector3 GetPosMoeda ()
	{
		// Without posicaoMoeda this returns the world origin, and the coin icon is moved there.
		Vector3 pos = Vector3.zero;
		if (posicaoMoeda) {
			pos = posicaoMoeda.position;
		}
		return pos;
	}

}
