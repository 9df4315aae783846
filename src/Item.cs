using UnityEngine;

/// <summary>
/// A collectable that follows the vehicle slot it occupies and dims its look once collected.
/// </summary>
public class Item : Slot {
	public TipoItem tipoDoItem;
	public Renderer meshItem;
	public Texture texturaItemDesativado;
	public Renderer auraMesh;
	public Texture texturaAura;
	public AudioClip somDoItem;
	public float volumeSom=1;
	
	float auraOffset;
	Veiculo slotOcupado;
	bool coletado;

	void Awake(){
		//Informa ao GAME-MANAGER que esse item foi instanciado
		GameManager.SetItemInstanciado(this);
		//Ajusta a textura da aura
		if(auraMesh && texturaAura){ auraMesh.material.mainTexture = texturaAura; }
	}

	void Update(){
		//Faz o efeito da aura se movimentar
		if(auraMesh){
			auraMesh.material.mainTextureOffset = new Vector2(auraOffset,0);
			// The offset grows without bound; only the scrolling texture uses it.
			auraOffset += Time.deltaTime;
		}
		// Before collection the slot is pulled to the item; after it, the item follows the slot's
		// destination.
		if(slotOcupado){
			if(coletado==true){
				SetPosicaoDestino(slotOcupado.GetPosicaoDestino());
			}else{
				slotOcupado.transform.position = transform.position;
			}
		}
	}
	//Informa para o Item qual o slot que esta ocupando
	public void SetSlotQueOcupou(Veiculo s){
		slotOcupado = s;
	}
	public void Coletou(){
		// Guarded so the sound and the deactivation happen only once per item.
		if(coletado == false){
			coletado = true;
			if(somDoItem){ AudioSource.PlayClipAtPoint(somDoItem,Camera.main.transform.position,volumeSom); }
			Desativar();
		}
	}
	void Desativar(){
		//Desativa a aura e troca a textura
		if(auraMesh){ auraMesh.gameObject.SetActive(false); }
		meshItem.material.mainTexture = texturaItemDesativado;
	}
}
