/*
 * Groups a shop entry's labels, buy button and inventory item type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpositorLoja : MonoBehaviour {
	public Text textoNomeProduto,textoPrecoProduto;
	public Button botaoComprar;
	public TipoItemInventario tipo;

	public ExpositorLoja GetInstance(){ return this; }
}
