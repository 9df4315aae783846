/*
 * Controls the main-menu screen: level-selection arrows, background and star icons, the options
 * panel, the gift window with its optional double offer, social sign-in popups and the about
 * screen. A singleton set in Awake exposes it through GetInstance, and most methods show, hide or
 * fill UI objects for their caller. Two coroutines run on their own: one rocks the gift button
 * while it is active, and one polls social authentication and then syncing, each for up to 15
 * one-second tries, before closing the connecting panel and, once authenticated, raising
 * AguardouSocial.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HUDHelperMenu : HUDHelper {

	public Button selecionarNivel;
	public Button desbloquear;
	public Text textoBtDesbloquear,recordeNivel;
	public GameObject grupoSelecao;
	public Button abrirLoja;
	public Image[] estrelasIcos;
	public Sprite estrelaSprt,estrelaVaziaSprt;
	public Button btEsquerda,btDireita;
	public GameObject menuOpcoes;
	public Toggle checkboxSom,checkboxVibrar,checkboxModoEconomico;
	public Button botaoPresente;
	public GameObject janelaPresente;
	public Text quantidadePresente;
	public Button botaoDobrarPresente;
	public Text msgDobrarPresente,msgBonus;
	public Renderer fundo;
	public Texture2D[] fundosSelecao;
	public Button btAvaliarJogo;
	public delegate void AoAguardarSocial();
	/// <summary>
	/// Raised after authentication succeeds and the sync wait ends, whether syncing finished or hit
	/// its 15-try limit.
	/// </summary>
	public event AoAguardarSocial AguardouSocial;
	public GameObject msgSocialPanel;
	public Text lbTituloPlatSocial,msgSocial;
	public Toggle checkboxSocial;
	public GameObject conectandoSocialPanel;
	public Text msgConectandoSocial;
	public Toggle checkboxSombras;
	public Button btSobre;
	public GameObject telaSobre;
	public Button btRemoverAds;


	//singleton
	private static HUDHelperMenu instance;

	void Awake(){
		instance = this;
	}
	//--> Metodos de Acesso e SetUI
	public static HUDHelperMenu GetInstance(){ return instance; }

	//Esconde o botao Avaliar Jogo
	public void OcultarBotaoAvaliarJogo(){
		if(btAvaliarJogo){ btAvaliarJogo.gameObject.SetActive(false); }
	}

	public void AtivarLayoutSelecao(){
		if(grupoSelecao){ grupoSelecao.SetActive(true); }
	}
	public void DesativarLayoutSelecao(){
		if(grupoSelecao){ grupoSelecao.SetActive(false); }
	}
	public void FecharFade(){ StartCoroutine(FechamentoFade()); }
	/// <summary>
	/// A negative _estrelas hides every icon; otherwise all are shown and the first _estrelas get
	/// the filled sprite, so 2 with three icons gives filled, filled, empty.
	/// </summary>
	public void AtualizarEstrelas(int _estrelas){
		int a=0;
		foreach(Image estrela in estrelasIcos){
			//Ativa todas ou desativa todas
			if(_estrelas < 0){ estrela.gameObject.SetActive(false); }
			else{ estrela.gameObject.SetActive(true); }
			//Verifica se tem estrela ativa
			if(a < _estrelas){
				estrela.sprite = estrelaSprt;
			}else{
				estrela.sprite = estrelaVaziaSprt;
			}
			a++;
		}
	}
	/// <summary>
	/// i is the selected index and max the last one: left is disabled at 0 and right at max, so
	/// i=0, max=3 leaves only right clickable. i also indexes fundosSelecao, so it must lie within
	/// that array.
	/// </summary>
	public void AtualizarUI(int i,int max){
		if(i==0){
			btEsquerda.interactable=false;
		}else{
			if(btEsquerda.interactable==false){ btEsquerda.interactable=true; }
		}
		if(i==max){
			btDireita.interactable=false;
		}else{
			if(btDireita.interactable==false){ btDireita.interactable=true; }
		}
		//Troca o fundo
		fundo.material.mainTexture = fundosSelecao[i];
	}

	//ABRE E FECHAS OS MENUS DE OPCOES
	public void AbrirMenuOpcoes(){
		menuOpcoes.SetActive(true);
		// Remove-ads button shows only while InterstitialAdHelper reports ads are not removed.
		if(InterstitialAdHelper.RemoveuAds()){ btRemoverAds.gameObject.SetActive(false); }
		else{ btRemoverAds.gameObject.SetActive(true); }
	}
	public void FecharMenuOpcoes(){ menuOpcoes.SetActive(false); }

	//Atualiza os checkboxes do menu de opcoes
	public void AtualizarUIdeOpcoes(bool som,bool vibrar,bool modoEconomico, SystemLanguage idioma){
		checkboxSom.isOn = som;
		checkboxVibrar.isOn = vibrar;
		checkboxModoEconomico.isOn = modoEconomico;
		checkboxSombras.isOn = SombrasHelper.GetSombrasOn();
		bool s = false;
		if(PlayerPrefs.HasKey("Social") && PlayerPrefs.GetInt("Social") == 1){ s = true; }
		checkboxSocial.isOn = s;
	}
	//--> Fim metodos de acesso e setUI

	//Presente
	public void MostrarBotaoPresente(){
		// Activated before the animation starts, because AnimarBotaoPresente loops only while the
		// button is active in the hierarchy.
		botaoPresente.gameObject.SetActive(true);
		botaoPresente.interactable=true;
		StartCoroutine(AnimarBotaoPresente());
	}
	/// <summary>
	/// quantidade is shown as text; with temAnuncios the double button and message appear and the
	/// offer is logged, otherwise both are hidden.
	/// </summary>
	public void AbrirJanelaDePresente(int quantidade, bool temAnuncios){
		quantidadePresente.text = quantidade.ToString();
		janelaPresente.gameObject.SetActive(true);
		if(!temAnuncios){
			botaoDobrarPresente.gameObject.SetActive(false);
			msgDobrarPresente.gameObject.SetActive(false);
		}else{
			botaoDobrarPresente.gameObject.SetActive(true);
			msgDobrarPresente.gameObject.SetActive(true);
			AnalyticsHelper.OferecerAnuncioParaVer(true,UnityEngine.Analytics.AdvertisingNetwork.Unity,"Presente");
		}
	}
	public void DobrouPresente(){
		botaoDobrarPresente.gameObject.SetActive(false);
		msgDobrarPresente.gameObject.SetActive(false);
		msgBonus.gameObject.SetActive(true);
	}
	public void FecharJanelaDePresente(){
		janelaPresente.gameObject.SetActive(false);
	}
	/// <summary>
	/// Hiding the button also ends AnimarBotaoPresente at its next frame check.
	/// </summary>
	public void OcultarBotaoPresente(){
		botaoPresente.interactable=false;
		botaoPresente.gameObject.SetActive(false);
	}
	IEnumerator AnimarBotaoPresente(){
		float escala = 1;
		while(botaoPresente.gameObject.activeInHierarchy){
			botaoPresente.transform.localEulerAngles = new Vector3(0,0,escala);
			// PingPong over Time.time*100 runs between 0 and 50, so minus 25 the z angle swings
			// from -25 to 25 degrees; at Time.time 0.3 it gives 30-25 = 5, applied on the next
			// frame.
			escala = Mathf.PingPong(Time.time*100,50)-25;
			yield return new WaitForEndOfFrame();
		}
	}
	//FIM DA PARTE DE PRESENTE



	//MENU SOCIAL
	public void AtivarPopupSocial(){
		lbTituloPlatSocial.text = "Google Games";
		msgSocial.text = Textos.GetInstance().msgSocial;
		msgSocialPanel.SetActive(true);
	}
	public void DesativarPopupSocial(){ msgSocialPanel.SetActive(false); }
	/// <summary>
	/// Shows the localized connecting text and starts polling; the panel closes itself when polling
	/// ends.
	/// </summary>
	public void MostrarPanelConectandoSocial(){
		msgConectandoSocial.text = Textos.GetInstance().conectandoSocial;
		conectandoSocialPanel.gameObject.SetActive(true);
		StartCoroutine(VerificarSeConectouAoSocial());
	}
	private IEnumerator VerificarSeConectouAoSocial(){
		int tentativas = 0;
		bool falhou = false;
		// Polls once per second and gives up after 15 failed checks, about 15 seconds.
		while(!Social.localUser.authenticated){
			//Verifica se levou mais de 15 segundos e demorado demais
			if(tentativas >= 15){ falhou=true;break; }
			yield return new WaitForSeconds(1);
			tentativas++;
		}
		// On failure shows the failure text for one second, closes the panel and does not raise
		// AguardouSocial.
		if(falhou){
			msgConectandoSocial.text =  Textos.GetInstance().falhouConexao;
			yield return new WaitForSeconds(1);
			conectandoSocialPanel.gameObject.SetActive(false);
		}else{
			//Conectou
			msgConectandoSocial.text =  Textos.GetInstance().conectado;
			yield return new WaitForSeconds(1);
			msgConectandoSocial.text = Textos.GetInstance().sincronizando;
			
			//Esperando os dados sociais serem baixados
			tentativas=0;
			// Sync wait uses the same 15-try limit; the panel closes and the event fires whether
			// syncing finished or timed out.
			while(SocialHelper.Sincronizando()){
				if(tentativas >= 15){ falhou=true;break; }
				yield return new WaitForSeconds(1);
				tentativas++;
			}
			conectandoSocialPanel.gameObject.SetActive(false);

			if(AguardouSocial!=null){
				AguardouSocial();
			}
		}
	}
	//FIM DO PAINEL SOCIAL


	//INICIO TELA SOBRE ----------------
	bool telaSobreAberta;
	/// <summary>
	/// GetTelaSobreAberta reads this flag so callers can tell the about screen is up; the about
	/// button stays hidden meanwhile.
	/// </summary>
	public void AbrirTelaSobre(){
		telaSobreAberta=true;
		btSobre.gameObject.SetActive(false);
		telaSobre.SetActive(true);
	}
	public void FecharTelaSobre(){
		telaSobre.SetActive(false);
		btSobre.gameObject.SetActive(true);
		telaSobreAberta=false;
	}
	public bool GetTelaSobreAberta(){ return telaSobreAberta; }
}
