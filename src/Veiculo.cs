using UnityEngine;
using System.Collections;

public class Veiculo : Slot {

	public GameObject icoDrop;
	public int probalidadeDeDrop = 10;
	public int minMoedas = 5;
	public int maxMoedas = 20;
	protected bool temDrop;
	protected int moedas;
	protected Animation dropAnim;

	public bool TemDrop ()
	{
		return temDrop;
	}
	public int GetMoedas ()
	{
		return moedas;
	}

	/// <summary>
	/// OnEnable runs before Start, so dropAnim is still null during the first Reiniciar and the
	/// idle animation is not played then.
	/// </summary>
	protected virtual void Start ()
	{
		if (icoDrop)
			dropAnim = icoDrop.GetComponent <Animation> ();
	}

	protected virtual void OnEnable ()
	{
		Reiniciar ();
	}

	public virtual void Reiniciar ()
	{
		// The integer Random.Range excludes its upper bound, so this picks 0..p. With p = 10, a
		// drop appears in 1 of 11 resets, worth 5 to 19 coins.
		if (Random.Range (0, probalidadeDeDrop + 1) == probalidadeDeDrop) {
			temDrop = true;
			moedas = Random.Range (minMoedas, maxMoedas);
			// icoDrop must be assigned, since both branches use it without a check.
			icoDrop.SetActive (true);
			if (dropAnim)
				dropAnim.Play ("Moeda_idle");
		} else {
			temDrop = false;
			moedas = 0;
			icoDrop.SetActive (false);
		}
	}

	public virtual void Desativar ()
	{
		// Plays the collect animation, then hides the coin icon after 0.25 s. Without an active
		// object or an animation, the icon stays visible.
		if (temDrop && gameObject.activeInHierarchy && dropAnim) {
			dropAnim.Play ("Moeda");
			StartCoroutine (DelayDesativarMoeda ());
		}
	}
	IEnumerator DelayDesativarMoeda ()
	{
		yield return new WaitForSeconds (0.25f);
		icoDrop.SetActive (false);
	}

}
