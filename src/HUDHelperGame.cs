/*
 * Drives the in-match HUD and the score screen through a singleton set in Awake, so other code can
 * push hits, record, reaction-time bar, pause state and option flags into the UI. Start runs a
 * coroutine that alternates the left and right instruction hands until PartidaIniciada clears its
 * flag, after which both hands are destroyed. At game over PreencheTelaFinal fills the totals,
 * picks the result text from the game-over cause and calls AtivarTelaFinal to swap the HUD for the
 * game-over group. It then either offers the double-coins video or shows the no-bonus text, and
 * animates any earned stars.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HUDHelperGame : HUDHelper {

	//Textos da UI ------------------
	public Text acertos,recorde;
	//Barras da UI ---------------
	public Image barraDeTempo,barraDeTempoCongelada;
	//Botoes da UI -----------
	public Button jogarDeNovo,menu;
	//Paineis da UI
	//GROUPS
	public GameObject grupoGameOver,grupoControles,grupoJogoEmPausa;
	public Button btEsquerda,btDireita,btPause;
	public Image lbPause,lbRetomar;
	public Canvas canvas;
	public Button menuDoEmPausa,toggleVibrate;
	public Image lbVibrateOn,lbVibrateOff;
	public Button toggleAudio;
	public Image lbAudioOn,lbAudioOff;
	public GameObject painelHUD;
	public Image[] estrelasIco;
	public Text textoResultados,textoSemBonus;
	public Image maoEsquerda,maoDireita;
	public Text textoPausa;
	public Button btPlacares;
	public Image lbPlacares;
	public Sprite lbPlacaresGoogle;
	public Button btConquistas;
	public Image lbConquistas;
	public Sprite lbConquistasGoogle;
	public Button btAssistirVideo;
	public Text pontosFinal,recordeFinal,moedasFinal,lbDobrarMoedas,moedasBonus;
	public Button btTwitter;

	//variaveis --------------
	bool oscilarMaosInstrutivas;
	//Instancia da localizacao
	Textos textos;

	//singleton
	private static HUDHelperGame instance;

	/// <summary>
	/// Local copies of the sound and vibration choices; AtualizaBotoesOpcoes overwrites both, the
	/// Toggle methods flip one, and each path refreshes the on/off icons.
	/// </summary>
	bool somOn=true,vibrateOn=true;

	public static HUDHelperGame GetInstance(){
		return instance;
	}

	/// <summary>
	/// Stores the singleton and fills the localized double-coins, pause and no-bonus labels from
	/// Textos; another HUDHelperGame waking later would replace the instance.
	/// </summary>
	void Awake(){
		instance = this;
		textos = Textos.GetInstance();
		lbDobrarMoedas.text = textos.msg04;
		textoPausa.text = textos.jogoPausado;
		textoSemBonus.text = textos.msg03;
	}

	//INIT
	protected override void Start(){
		// Must be set before the coroutine starts, or its while loop is skipped and the hands are
		// destroyed at once.
		oscilarMaosInstrutivas=true;
		//Executa o Start da classe mae
		base.Start();
		//LIGA A COROUTINE QUE OSCILA AS MAOZINHAS INSTRUTIVAS
		StartCoroutine(OscilarMaosInstrutivas());
	}

	//esse metodo faz oscilar as maozinhas nos inicios das partidas
	IEnumerator OscilarMaosInstrutivas(){
		//faz a maozinha esquerda piscar mostrando que eh pra tocar na esquerda
		while(oscilarMaosInstrutivas){
			maoEsquerda.gameObject.SetActive(true);
			maoDireita.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.3f);
			UIAudioHelper.MaosInstrutivas();
			// Checked mid-cycle so the loop stops right after the left-hand half once play begins,
			// instead of showing the right hand again; a full cycle takes 0.6 s.
			if(!oscilarMaosInstrutivas){
				break;
			}
			maoEsquerda.gameObject.SetActive(false);
			maoDireita.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			UIAudioHelper.MaosInstrutivas();
		}
		// Hands are destroyed, not hidden, once the loop ends.
		Destroy(maoEsquerda.gameObject);
		Destroy(maoDireita.gameObject);
	}

	/// <summary>
	/// Shows the pause button and clears the flag, which ends the hand coroutine at its next check.
	/// </summary>
	public void PartidaIniciada(){
		btPause.gameObject.SetActive(true);
		oscilarMaosInstrutivas = false;
	}

	//Atualiza textos de pontos
	public void AtualizarAcertos(string texto){
		if(acertos){
			acertos.text=texto;
		}
	}
	public void AtualizarRecorde(string texto){
		if(recorde){
			// Prefixes the localized best-score word, so "12" is shown as textos.melhor followed
			// by ": 12".
			recorde.text=textos.melhor+": "+texto;
		}
	}

	/// <summary>
	/// Replaces the record label with the new-best message; PreencheTelaFinal copies recorde.text
	/// into recordeFinal, so this must run first for the final screen to show it.
	/// </summary>
	public void TemNovoRecorde(){
		if(recorde){
			recordeFinal.color = Color.yellow;
			recorde.text=textos.novoMelhor+"!!!";
		}
	}




	//Atualiza a barra de tempo de reacao
	public void AtualizarTempoDeReacao(float vl){
		// vl goes straight to fillAmount, which Unity clamps to 0..1, so 0.25 shows a quarter bar.
		if(barraDeTempo){
			barraDeTempo.fillAmount = vl;
		}
	}



	//Métodos de Acesso e SetUI
	public Button GetBotaoJogarDeNovo(){ return jogarDeNovo; }
	public Button GetBotaoMenu(){ return menu; }
	public Button GetBotaoAssistirVideo(){ return btAssistirVideo; }

	public void AtivarCanvas(){ canvas.enabled=true; }
	public void DesativarCanvas(){ canvas.enabled=false; }
	//Desativa todos os paineis da HUD
	public void DesativaHUD(){
		if(painelHUD){ painelHUD.SetActive(false); }
	}

	/// <summary>
	/// pts and mc are shown as plain numbers; the switch gives time-out and wrong-side endings
	/// their own text and any other cause the generic one.
	/// </summary>
	public void PreencheTelaFinal(int pts, int mc, int estrelas,MotivoGameOver causaGameOver){
		//Preenche os dados na tela Score
		pontosFinal.text = pts.ToString();
		moedasFinal.text = mc.ToString();
		recordeFinal.text = recorde.text;
		switch(causaGameOver){
		case MotivoGameOver.FIM_DO_TEMPO:
			textoResultados.text = textos.fimDoTempo;
			break;
		case MotivoGameOver.LADO_ERRADO:
			textoResultados.text = textos.ladoErrado;
			break;
		default:
			textoResultados.text = textos.resultados;
			break;
		}

		//Ativa essa tela --------
		AtivarTelaFinal();
		// Fewer than 15 coins or no video ads hides the offer and shows the no-bonus text; e.g.
		// mc=14 hides it, while mc=15 with ads leaves the button untouched and logs the offer to
		// analytics.
		if(mc<15 || !GameManager.TemVideoAds()){
			lbDobrarMoedas.gameObject.SetActive(false);
			btAssistirVideo.gameObject.SetActive(false);
			textoSemBonus.gameObject.SetActive(true);
		}else{
			if(mc>=15 && GameManager.TemVideoAds()){
				AnalyticsHelper.OferecerAnuncioParaVer(true,UnityEngine.Analytics.AdvertisingNetwork.Unity,"Tela de Pontos");
			}
		}
		// With at least one star the result text is hidden and the stars animate in its place.
		if(estrelas > 0){
			textoResultados.gameObject.SetActive(false);
			StartCoroutine(MostrarEstrelas(estrelas));
		}
	}
	/// <summary>
	/// After 0.3 s each of the first qtd icons appears and shrinks from scale 3 to 1 at 6 units per
	/// second, about a third of a second per star, then is snapped to exactly 1; qtd must not
	/// exceed estrelasIco.Length.
	/// </summary>
	IEnumerator MostrarEstrelas(int qtd){
		yield return new WaitForSeconds(0.3f);
		for(int i=0;i<qtd;i++){
			Image e = estrelasIco[i];
			e.gameObject.SetActive(true);
			UIAudioHelper.GanharEstrela();
			float escala = 3;
			while(escala>1){
				e.rectTransform.localScale = Vector3.one * escala;
				escala -= Time.deltaTime*6;
				yield return new WaitForEndOfFrame();
			}
			e.rectTransform.localScale = Vector3.one;
		}
		yield return new WaitForEndOfFrame();
	}
	public void AtivarTelaFinal(){

		AnalyticsHelper.VisitouTela("Tela de Pontos");

		//desativa a barra de tempo
		btPause.gameObject.SetActive(false);
		// Hides the grandparent of the time bar image rather than the image itself, so everything
		// under that object disappears with it.
		barraDeTempo.gameObject.transform.parent.parent.gameObject.SetActive(false);
		//desativa os acertos no centro da tela
		acertos.gameObject.SetActive(false);
		//ativa o painel game over
		grupoGameOver.SetActive(true);

		// Leaderboard and achievement buttons appear only for an authenticated Social.localUser; a
		// listener is added on each call.
		if(Social.localUser.authenticated){
			//Atualiza o logo dos botao de PLacares e Conquistas da plataforma da Google
			lbPlacares.sprite = lbPlacaresGoogle;
			lbConquistas.sprite = lbConquistasGoogle;

			btPlacares.gameObject.SetActive(true);
			btPlacares.onClick.AddListener(VerPlacaresSocial);
			btConquistas.gameObject.SetActive(true);
			btConquistas.onClick.AddListener(VerConquistasSocial);
		}
	}

	void VerPlacaresSocial(){
		UIAudioHelper.ClickBotao();
		// Opens the leaderboard whose platform code PlacaresManager maps from the current level
		// name.
		SocialHelper.MostrarPlacarEspecifico(PlacaresManager.GetCodDaPlataforma(LevelManager.GetNomeDoNivel()));
	}
	void VerConquistasSocial(){
		UIAudioHelper.ClickBotao();
		Social.ShowAchievementsUI();
	}

	/// <summary>
	/// Paused shows the resume label and pause group and hides the pause label; unpaused does the
	/// reverse.
	/// </summary>
	public void AtualizarHUDemPausa(bool emPausa){
		if(emPausa){
			lbPause.gameObject.SetActive(false);
			lbRetomar.gameObject.SetActive(true);
			grupoJogoEmPausa.gameObject.SetActive(true);
		}else{
			lbPause.gameObject.SetActive(true);
			lbRetomar.gameObject.SetActive(false);
			grupoJogoEmPausa.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Copies the live fill into the frozen bar before swapping their parents, so the frozen bar
	/// shows the same level, e.g. 0.6, while the live one is hidden.
	/// </summary>
	public void CongelarBarraDeTempo(){
		barraDeTempoCongelada.fillAmount = barraDeTempo.fillAmount;
		barraDeTempo.transform.parent.gameObject.SetActive(false);
		barraDeTempoCongelada.transform.parent.gameObject.SetActive(true);
	}
	public void DescongelarBarraDeTempo(){
		barraDeTempoCongelada.transform.parent.gameObject.SetActive(false);
		barraDeTempo.transform.parent.gameObject.SetActive(true);
	}

	public void DobrouMoedas(){
		// Repeats the final coin count, so a moedasFinal of "20" reads as textos.bonus followed by
		// " +20".
		moedasBonus.text = textos.bonus+" +"+moedasFinal.text;
		moedasBonus.gameObject.SetActive(true);
		lbDobrarMoedas.gameObject.SetActive(false);
		btAssistirVideo.gameObject.SetActive(false);
	}

	/// <summary>
	/// Sets both flags without returning them; ToggleAudio and ToggleVibrate flip one and return
	/// its new value.
	/// </summary>
	public void AtualizaBotoesOpcoes(bool som,bool vibrar){
		somOn = som;
		vibrateOn = vibrar;
		AtualizaOpcoesUI();
	}
	void AtualizaOpcoesUI(){
		if(somOn){
			lbAudioOn.gameObject.SetActive(true);
			lbAudioOff.gameObject.SetActive(false);
		}else{
			lbAudioOn.gameObject.SetActive(false);
			lbAudioOff.gameObject.SetActive(true);
		}
		if(vibrateOn){
			lbVibrateOn.gameObject.SetActive(true);
			lbVibrateOff.gameObject.SetActive(false);
		}else{
			lbVibrateOn.gameObject.SetActive(false);
			lbVibrateOff.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Flips the flag, refreshes the icons and returns the new state so the caller can apply or
	/// store it.
	/// </summary>
	public bool ToggleAudio(){
		somOn = !somOn;
		AtualizaOpcoesUI();
		return somOn;
	}
	public bool ToggleVibrate(){
		vibrateOn = !vibrateOn;
		AtualizaOpcoesUI();
		return vibrateOn;
	}

	/// <summary>
	/// Starts the FechamentoFade coroutine inherited from HUDHelper.
	/// </summary>
	public void FadeOut(){
		StartCoroutine(FechamentoFade());
	}
}
