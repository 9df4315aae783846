/*
 * Per-level scene settings behind a singleton: static getters hand out the level name, vehicle
 * prefab and camera, and EstaNoite reports the night choice, giving false when no instance exists.
 * Start randomly picks night for levels that allow it and randomly toggles optional objects.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public string nomeDoNivel;
	/// <summary>
	/// Night chance is one in this value: Random.Range(0,5) returns 0 to 4, so the default gives
	/// 20%, and 1 makes every run night.
	/// </summary>
	public int probablidadeNoite=5;
	public GameObject prefabDoVeiculo;
	public Camera mCamera;
	public Light luzPrincipal;
	public bool temNoturno;
	public Color corDaLuzNoite;
	public float intensidadeDaLuz;
	public Color corAmbienteNoite;
	public GameObject[] listaDeObjetosNoturnos;
	public Animation[] animacoesObjsNoturnos;
	public GameObject[] objetosQueVariam;
	bool estaNoite;

	private static LevelManager instance;

	public static LevelManager GetInstance(){
		return instance;
	}
	public static string GetNomeDoNivel(){
		return instance.nomeDoNivel;
	}
	public static GameObject GetPrefabDoVeiculo(){
		return instance.prefabDoVeiculo;
	}
	public static Camera GetMainCamera(){
		return instance.mCamera;
	}
	public static bool EstaNoite(){
		if(instance){ return instance.estaNoite; }
		return false;
	}
	
	void Awake () { instance = this; }
	void Start () {
		if(temNoturno){
			int sorte = Random.Range(0,probablidadeNoite);
			if(sorte == 0){
				estaNoite = true;
				luzPrincipal.color = corDaLuzNoite;
				luzPrincipal.intensity = intensidadeDaLuz;
				// Night removes the main light's shadows and sets the ambient sky color besides
				// the light color and intensity.
				luzPrincipal.shadows = LightShadows.None;
				RenderSettings.ambientSkyColor = corAmbienteNoite;
				if(listaDeObjetosNoturnos!=null){
					foreach(GameObject obj in listaDeObjetosNoturnos){
						obj.SetActive(true);
					}
				}
				if(animacoesObjsNoturnos!=null){
					foreach(Animation anim in animacoesObjsNoturnos){
						anim.enabled = true;
					}
				}
			}
		}
		if(objetosQueVariam.Length>0){
			foreach(GameObject obj in objetosQueVariam){
				// Random.Range(0,2) returns 0 or 1, so each object is shown with an independent
				// 50% chance.
				int r = Random.Range(0,2);
				if(r==1){
					obj.SetActive(true);
				}else{
					obj.SetActive(false);
				}
			}
		}
	}
}
