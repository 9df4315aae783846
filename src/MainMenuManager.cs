using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

/// <summary>
/// Script utilizado para controlar o menu principal do jogo.
/// </summary>
public class MainMenuManager : MonoBehaviour {
    /// <summary>
    /// Array que contém as variantes de inimigo que são exibidas na cena do menu principal.
    /// </summary>
    public GameObject[] inimigosRef;
    /// <summary>
    /// Referência à câmera do jogo.
    /// Utilizada para realizar suaves transições da câmera enquanto o usuário navega no menu do jogo.
    /// </summary>
    public Camera mCamera;
    /// <summary>
    /// Array de strings que definem o nome dos níveis do jogo.
    /// </summary>
    public string[] nomesNiveis;
    /// <summary>
    /// Custo para desbloquear novos níveis quando o usuário já tiver desbloqueado todos os níveis disponíveis.
    /// </summary>
    public int custoNovoNivel;
    /// <summary>
    /// Referência para a classe que realiza o controle da interface do usuário do menu principal.
    /// </summary>
    public HUDHelperMenu hud;
    /// <summary>
    /// Referência para a classe que realiza o controle da loja do jogo.
    /// </summary>
    public LojaManager lojaManager;
    /// <summary>
    /// Array de strings que contém todos os idiomas disponíveis do jogo.
    /// </summary>
    public string[] idiomasDisponiveis;
    /// <summary>
    /// Referência para a classe que carrega todos os textos internacionalizados do jogo.
    /// </summary>
    public TextosMenuOpcoes textosMenuOpcoes;

    private enum TelaMenu { PRINCIPAL, LOJA, OPCOES, CREDITOS, PRESENTE, SOCIAL, REMOVER_ADS };

    private GameObject inimigoSelecionado;
    private int indiceSelecao;
    private bool carregandoNivel;
    private PlayerStatusMenu playerStatus;
    private TelaMenu telaAtiva;
    private float xOffset;
    private Vector3 posDestinoCamera;

    //URL para acessar para checar a data atual
    private string url = "http://www.renrania.example/time.php";
    private string timeData;
    private string dataAtual;
    private static bool jaVerificouData = false;
    private int quantidadePresenteada;
    private bool dobrouPresentes;
    private static bool temPresente;
    private bool recuperouPresente;
    private int indiceIdioma;

    //Sons
    public AudioClip alterarTema;
    public AudioClip ganharPresente;
    public AudioClip checkboxTrueAc;
    public AudioClip checkboxFalseAc;
    public AudioClip selecionarNivelAc;
    public AudioClip desbloquearNivelAc;

    void Awake() {
        instance = this;
        playerStatus = gameObject.AddComponent<PlayerStatusMenu>();
        telaAtiva = TelaMenu.PRINCIPAL;
        xOffset = mCamera.transform.position.x;
    }

    void Start() {
        AnalyticsHelper.VisitouTela("Menu Principal");
        AtualizarCustoDeNovoNivel();
        lojaManager.AoFechar += FecharLoja;
        TrocarSelecao(0);
        if(!jaVerificouData) {
            StartCoroutine(ChecarData());
        } else {
            if(temPresente) {
                HUDHelperMenu.GetInstance().MostrarBotaoPresente();
            }
        }
        posDestinoCamera = mCamera.transform.position;
        if(PlayerPrefs.HasKey("AvaliouJogo")) {
            HUDHelperMenu.GetInstance().OcultarBotaoAvaliarJogo();
        }

        if(!PlayerPrefs.HasKey("Social")) {
            AbrirTela(TelaMenu.SOCIAL);
        }

        //Exibe tela social conectando se tem login por parte do usuario ou estiver logando no social
        if(SocialHelper.Conectando() || SocialHelper.Sincronizando()) {
            HUDHelperMenu.GetInstance().AguardouSocial += AguardouSocial;
            HUDHelperMenu.GetInstance().MostrarPanelConectandoSocial();
        }
    }

    void Update() {
        /*
        * Realiza sutil transição de câmera quando o usuário navega nas opções de nível disponíveis.
        * */
        if(Vector3.Distance(posDestinoCamera, mCamera.transform.position) > 0.01f) {
            mCamera.transform.position = Vector3.Lerp(mCamera.transform.position, posDestinoCamera, Time.deltaTime * 10f);
        }

        /*
         * Se estiver carregando novo nível, desconsidera alterações de interface que o usuário tente fazer.
         * */
        if(carregandoNivel || telaAtiva != TelaMenu.PRINCIPAL || SocialHelper.Conectando() || SocialHelper.Sincronizando()) {
            if(telaAtiva == TelaMenu.OPCOES) {
                if(Input.GetKeyDown(KeyCode.Escape)) {
                    FecharMenuOpcoes();
                }
            }
            return;
        }
    }

    /// <summary>
    /// Atualiza custo para novos níveis sempre que u usuário desbloquear algum nível novo.
    /// </summary>
    void AtualizarCustoDeNovoNivel() {
        custoNovoNivel = 1000 + 250 * (playerStatus.GetTotalDeNiveisDesbloqueados() - 1);
        HUDHelperMenu.GetInstance().textoBtDesbloquear.text = custoNovoNivel.ToString();
    }

    /// <summary>
    /// Este método está associado ao botão de trocar a seleção do nível do jogo.
    /// Direções:
    /// 1 - Direita
    /// -1 - Esquerda
    /// </summary>
    /// <param name="dir">Dir.</param>
    public void TrocarSelecaoGUI(int dir) {
        TrocarSelecao(dir);
    }

    /// <summary>
    /// Este método está associado ao botão de seleção do nível do jogo.
    /// </summary>
	public void ConfirmarSelecaoGUI() {
        ConfirmarSelecao();
    }

    /// <summary>
    /// Este método está associado ao botão de desbloqueio de nível do jogo.
    /// </summary>
    public void DesbloquearNivelGUI() {
        DesbloquearNivel();
    }

    /// <summary>
    /// Este método abre a loja na tela principal.
    /// </summary>
    public void AbrirLojaGUI() {
        UIAudioHelper.ClickBotao();
        AbrirTela(TelaMenu.LOJA);
    }

    private void FecharLoja() {
        UIAudioHelper.ClickBotao();
        if(telaAtiva == TelaMenu.REMOVER_ADS) {
            AbrirTela(TelaMenu.OPCOES);
        } else {
            AbrirTela(TelaMenu.PRINCIPAL);
        }
    }

    /// <summary>
    /// Este método abre a loja na tela de remover anúncios.
    /// </summary>
    public void AbrirTelaRemoverAds() {
        UIAudioHelper.ClickBotao();
        AbrirTela(TelaMenu.REMOVER_ADS);
    }

    void AbrirTela(TelaMenu tela) {
        telaAtiva = tela;
        hud.DesativarLayoutSelecao();
        HUDHelperMenu.GetInstance().FecharMenuOpcoes();
        HUDHelperMenu.GetInstance().DesativarPopupSocial();
        switch(tela) {
            case TelaMenu.LOJA:
                lojaManager.AbrirLoja(LojaManager.TipoLoja.MOEDAS);
                AnalyticsHelper.AbriuLoja();
                break;
            case TelaMenu.OPCOES:
                HUDHelperMenu.GetInstance().AbrirMenuOpcoes();
                AnalyticsHelper.VisitouTela("Menu Opções");
                break;
            case TelaMenu.PRINCIPAL:
                hud.AtivarLayoutSelecao();
                AnalyticsHelper.VisitouTela("Menu Principal");
                TrocarSelecao(0);
                break;
            case TelaMenu.PRESENTE:
                ObterPresente();
                AnalyticsHelper.VisitouTela("Obter Presente");
                break;
            case TelaMenu.SOCIAL:
                HUDHelperMenu.GetInstance().AtivarPopupSocial();
                AnalyticsHelper.VisitouTela("Tela Social");
                break;
            case TelaMenu.REMOVER_ADS:
                lojaManager.AbrirLoja(LojaManager.TipoLoja.ADS);
                AnalyticsHelper.AbriuLoja();
                break;
        }
    }

    void TrocarSelecao(int dir) {
        if(dir < 0 && indiceSelecao > 0) {
            indiceSelecao--;
            UIAudioHelper.TocarClipe(alterarTema);
        } else if(dir > 0 && indiceSelecao < inimigosRef.Length - 1) {
            indiceSelecao++;
            UIAudioHelper.TocarClipe(alterarTema);
        }
        HUDHelperMenu.GetInstance().AtualizarUI(indiceSelecao, inimigosRef.Length - 1);
        posDestinoCamera = new Vector3(inimigosRef[indiceSelecao].transform.position.x + xOffset, mCamera.transform.position.y, mCamera.transform.position.z);
        NivelInfo nivel = playerStatus.GetNivel(nomesNiveis[indiceSelecao]);
        if(nivel != null) {
            HUDHelperMenu.GetInstance().desbloquear.gameObject.SetActive(false);
            HUDHelperMenu.GetInstance().selecionarNivel.gameObject.SetActive(true);
            HUDHelperMenu.GetInstance().recordeNivel.text = nivel.recorde.ToString();
            HUDHelperMenu.GetInstance().recordeNivel.gameObject.SetActive(true);
            HUDHelperMenu.GetInstance().AtualizarEstrelas(nivel.estrelas);
        } else {
            HUDHelperMenu.GetInstance().selecionarNivel.gameObject.SetActive(false);
            HUDHelperMenu.GetInstance().recordeNivel.gameObject.SetActive(false);
            HUDHelperMenu.GetInstance().desbloquear.gameObject.SetActive(true);
            if(playerStatus.GetMoedas() < custoNovoNivel) {
                HUDHelperMenu.GetInstance().desbloquear.interactable = false;
            } else {
                HUDHelperMenu.GetInstance().desbloquear.interactable = true;
            }
            HUDHelperMenu.GetInstance().AtualizarEstrelas(-1);
        }
    }

    void ConfirmarSelecao() {
        if(carregandoNivel) {
            return;
        }
        UIAudioHelper.TocarClipe(selecionarNivelAc);
        NivelInfo n = playerStatus.GetNivel(nomesNiveis[indiceSelecao]);
        if(n != null) {
            if(n.desbloqueado) {
                carregandoNivel = true;
                HUDHelperMenu.GetInstance().FecharFade();
                StartCoroutine(DelayCarregarCena(n.nome));
            }
        }
    }

    /**
     * Delay para animar fade de transição de tela.
     * */
    IEnumerator DelayCarregarCena(string cena) {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(cena);
    }

    void DesbloquearNivel() {
        if(playerStatus.GetMoedas() >= custoNovoNivel) {
            AnalyticsHelper.DesbloquearCenario(nomesNiveis[indiceSelecao], custoNovoNivel);
            playerStatus.RemoverMoedas(custoNovoNivel);
            playerStatus.DesbloquearNivel(nomesNiveis[indiceSelecao]);
            playerStatus.SalvarSomenteInventario();
            HUDHelperMenu.GetInstance().desbloquear.gameObject.SetActive(false);
            HUDHelperMenu.GetInstance().selecionarNivel.gameObject.SetActive(true);
            UIAudioHelper.TocarClipe(desbloquearNivelAc);
            AtualizarCustoDeNovoNivel();
        }
    }

    /**
     * Método chamado pelo botão da loja que redireciona o usuário a Google Play para exibir todos os jogos disponíveis.
     * */
    public void VerMaisJogos() {
        string url = "http://www.renrania.example/";

        #if UNITY_ANDROID
        url = "market://search?q=pub:Renrania Studio";
        #endif

        AnalyticsHelper.VerMaisJogos();
        UIAudioHelper.ClickBotao();
        if(url != string.Empty) {
            Application.OpenURL(url);
        }
    }

    public void AvaliarJogo() {
        string url = "http://www.renrania.example/";

        #if UNITY_ANDROID
        url = "market://details?id=com.RenraniaStudio.BlockyGate";
        #endif
        if(url != string.Empty) {
            Application.OpenURL(url);
        }
        UIAudioHelper.ClickBotao();
        AnalyticsHelper.AvaliarJogo();
        HUDHelperMenu.GetInstance().OcultarBotaoAvaliarJogo();
        PlayerPrefs.SetInt("AvaliouJogo", 1);
    }

    public void LogarSocial() {
        PlayerPrefs.SetInt("Social", 1);
        HUDHelperMenu.GetInstance().MostrarPanelConectandoSocial();
        UIAudioHelper.ClickBotao();
        SocialHelper.Logar();
        AbrirTela(TelaMenu.PRINCIPAL);
        HUDHelperMenu.GetInstance().AguardouSocial += AguardouSocial;
        AnalyticsHelper.ConectouAoSocial(AuthorizationNetwork.Google);
    }

    public void FecharMsgSocial() {
        PlayerPrefs.SetInt("Social", 0);
        UIAudioHelper.ClickBotao();
        AbrirTela(TelaMenu.PRINCIPAL);
    }

    public void AguardouSocial() {
        HUDHelperMenu.GetInstance().AguardouSocial -= AguardouSocial;
        AtualizarCustoDeNovoNivel();
        TrocarSelecao(0);
    }

    IEnumerator ChecarData() {
        jaVerificouData = true;
        yield return new WaitForSeconds(0.2f);
        string ultimoDiaJogado = playerStatus.GetUltimoDiaJogado();
        dataAtual = ultimoDiaJogado;
        WWW www = new WWW(url);
        yield return www;
        // Uma resposta de erro não vale como data.
        timeData = string.IsNullOrEmpty(www.error) ? www.text : string.Empty;
        www.Dispose();
        string[] words = timeData.Split('/');

        if(words[0] != null && !words[0].Equals(string.Empty)) {
            dataAtual = words[0];
        }
        if(ultimoDiaJogado != null) {
            if(ultimoDiaJogado.Equals(dataAtual)) {
                //Ainda não passou um dia desde a última vez que o usuário jogou, portanto não recebe presente
            } else {
                //Jogador voltou - presenteia o usuário com uma quantidade ramdomica de moedas
                PresentearJogador();
                HUDHelperMenu.GetInstance().MostrarBotaoPresente();
            }
        } else {
            playerStatus.SetUltimoDiaJogado(dataAtual);
        }
    }

    private void PresentearJogador() {
        temPresente = true;
    }

    public void AbrirJanelaDePresente() {
        AbrirTela(TelaMenu.PRESENTE);
    }

    void ObterPresente() {
        temPresente = false;
        recuperouPresente = true;
        playerStatus.SetUltimoDiaJogado(dataAtual);
        HUDHelperMenu.GetInstance().OcultarBotaoPresente();
        quantidadePresenteada = 25 * UnityEngine.Random.Range(1, 4);//Exibe um valor randomico entre 25 e 75
        playerStatus.AddMoedas(quantidadePresenteada, true);
        playerStatus.SalvarSomenteInventario();
        HUDHelperMenu.GetInstance().AbrirJanelaDePresente(quantidadePresenteada, Advertisement.IsReady("rewardedVideo"));
        UIAudioHelper.TocarClipe(ganharPresente);
    }

    public void FecharJanelaDePresente() {
        HUDHelperMenu.GetInstance().FecharJanelaDePresente();
        AbrirTela(TelaMenu.PRINCIPAL);
        recuperouPresente = false;
        UIAudioHelper.ClickBotao();
    }

    public void AssistirVideo() {
        if (!dobrouPresentes && recuperouPresente) {
            if (Advertisement.IsReady("rewardedVideo")) {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
                AnalyticsHelper.AnuncioFoiIniciado(true, AdvertisingNetwork.UnityAds, "Presente");
            }
        }
    }

    void HandleShowResult(ShowResult result) {
        switch(result) {
            case ShowResult.Finished:
                playerStatus.AddMoedas(quantidadePresenteada, true);
                playerStatus.SalvarSomenteInventario();
                HUDHelperMenu.GetInstance().DobrouPresente();
                dobrouPresentes = true;
                AnalyticsHelper.TerminouDeVerAnuncio(true, AdvertisingNetwork.UnityAds, "Presente");
                break;
            case ShowResult.Skipped:
                AnalyticsHelper.CancelouAnuncio(true, AdvertisingNetwork.UnityAds, "Presente");
                break;
            case ShowResult.Failed:
                break;
        }
    }

    public void AbrirMenuOpcoes() {
        HUDHelperMenu.GetInstance().AtualizarUIdeOpcoes(playerStatus.GetSom(), playerStatus.vibrar, playerStatus.modoEconomico, playerStatus.idioma);
        HUDHelperMenu.GetInstance().checkboxSom.onValueChanged.AddListener(CheckboxSom);
        HUDHelperMenu.GetInstance().checkboxVibrar.onValueChanged.AddListener(CheckboxVibrar);
        HUDHelperMenu.GetInstance().checkboxModoEconomico.onValueChanged.AddListener(CheckboxModoEconomico);
        HUDHelperMenu.GetInstance().checkboxSocial.onValueChanged.AddListener(CheckboxSocial);
        HUDHelperMenu.GetInstance().checkboxSombras.onValueChanged.AddListener(CheckboxSombras);

        SelecionarIdiomaCorreto();
        UIAudioHelper.ClickBotao();
        AbrirTela(TelaMenu.OPCOES);
    }

    public void FecharMenuOpcoes() {
        UIAudioHelper.ClickBotao();
        if(HUDHelperMenu.GetInstance().GetTelaSobreAberta()) {
            HUDHelperMenu.GetInstance().FecharTelaSobre();
        } else {
            playerStatus.SalvarSomenteOpcoes();
            HUDHelperMenu.GetInstance().checkboxSom.onValueChanged.RemoveListener(CheckboxSom);
            HUDHelperMenu.GetInstance().checkboxVibrar.onValueChanged.RemoveListener(CheckboxVibrar);
            HUDHelperMenu.GetInstance().checkboxModoEconomico.onValueChanged.RemoveListener(CheckboxModoEconomico);
            HUDHelperMenu.GetInstance().checkboxSocial.onValueChanged.RemoveListener(CheckboxSocial);
            HUDHelperMenu.GetInstance().checkboxSombras.onValueChanged.RemoveListener(CheckboxSombras);
            AbrirTela(TelaMenu.PRINCIPAL);
        }
    }

    public void AbrirTelaSobre() {
        UIAudioHelper.ClickBotao();
        HUDHelperMenu.GetInstance().AbrirTelaSobre();
    }

    public void CheckboxSombras(bool vl) {
        if(vl) {
            UIAudioHelper.TocarClipe(checkboxTrueAc);
            SombrasHelper.LigarSombras();
        } else {
            UIAudioHelper.TocarClipe(checkboxFalseAc);
            SombrasHelper.DesligarSombras();
        }
        AnalyticsHelper.ToggleOpcaoEvent("Opções", "Sombras", vl);
    }

    public void CheckboxSocial(bool vl) {
        if(vl) {
            UIAudioHelper.TocarClipe(checkboxTrueAc);
            PlayerPrefs.SetInt("Social", 1);
            HUDHelperMenu.GetInstance().MostrarPanelConectandoSocial();
            SocialHelper.Logar();
            HUDHelperMenu.GetInstance().AguardouSocial += AguardouSocial;
            AnalyticsHelper.ConectouAoSocial(AuthorizationNetwork.Google);
        } else {
            UIAudioHelper.TocarClipe(checkboxFalseAc);
            PlayerPrefs.SetInt("Social", 0);
            SocialHelper.Deslogar();
        }
        AnalyticsHelper.ToggleOpcaoEvent("Opções", "Social", vl);
    }

    public void CheckboxSom(bool vl) {
        playerStatus.SetSom(vl);
        if(vl) {
            AudioListener.volume = 1f;
            UIAudioHelper.TocarClipe(checkboxTrueAc);
        } else {
            AudioListener.volume = 0f;
        }
        AnalyticsHelper.ToggleOpcaoEvent("Opções", "Som", vl);
    }

    public void CheckboxModoEconomico(bool vl) {
        playerStatus.SetupModoEconomico(vl);
        if(vl) {
            UIAudioHelper.TocarClipe(checkboxTrueAc);
        } else {
            UIAudioHelper.TocarClipe(checkboxFalseAc);
        }
        AnalyticsHelper.ToggleOpcaoEvent("Opções", "Poupar Bateria", vl);
    }

    public void CheckboxVibrar(bool vl) {
        playerStatus.vibrar = vl;
        if(vl) {
            Handheld.Vibrate();
            UIAudioHelper.TocarClipe(checkboxTrueAc);
        } else {
            UIAudioHelper.TocarClipe(checkboxFalseAc);
        }
        AnalyticsHelper.ToggleOpcaoEvent("Opções", "Vibrar", vl);
    }

    void SelecionarIdiomaCorreto() {
        SystemLanguage l = playerStatus.GetIdioma();
        switch(l) {
            case SystemLanguage.Portuguese:
                indiceIdioma = Array.IndexOf<string>(idiomasDisponiveis, "Português");
                textosMenuOpcoes.AlterouIdioma("Português");
                break;
            default:
                indiceIdioma = 0;
                textosMenuOpcoes.AlterouIdioma("English");
                break;
        }
    }

    /// <summary>
    /// Altera a seleção de idiomas do jogo.
    /// </summary>
    /// <param name="sentido">Sentido.</param>
    public void AlternarIdioma(int sentido) {
        indiceIdioma += sentido;
        if(indiceIdioma < 0) {
            indiceIdioma = idiomasDisponiveis.Length - 1;
        }
        if(indiceIdioma > idiomasDisponiveis.Length - 1) {
            indiceIdioma = 0;
        }
        UIAudioHelper.TocarClipe(alterarTema);
        string idioma = idiomasDisponiveis[indiceIdioma];
        switch(idioma) {
            case "Português":
                playerStatus.SetIdioma(SystemLanguage.Portuguese);
                textosMenuOpcoes.AlterouIdioma(idioma);
                break;
            default:
                playerStatus.SetIdioma(SystemLanguage.English);
                textosMenuOpcoes.AlterouIdioma(idioma);
                break;
        }
    }

    /**
     * Padrão singleton
     * */

    private static MainMenuManager instance;

    /**
     * Retorna a classe de controle criada.
     * */
    public static MainMenuManager GetInstance() {
        return instance;
    }
}
