/*
 * Runs one match of a side-choosing reaction game. A queue of slots, each a vehicle or an item,
 * waits in two columns beside the player, and every input must match the side of the front slot.
 * Start spawns the vehicles through ReordenarPool, which places each one at posVeiculo on a random
 * side and sometimes swaps one for an item. AtualizarPosicoes consumes the front slot and passes
 * it to AddSlotVencido, which recycles the oldest answered slot back into the queue once more than
 * four are kept. Update drains a reaction timer that correct answers and items refill; a wrong
 * side or an empty timer ends the match through Errou, after which the buttons fade out, may show
 * an interstitial ad and load a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so GetInstance returns the GameManager that woke most recently.
    /// </summary>
    private static GameManager gmInstance = null;

    public GameObject jogador;
    public int qtdVeiculos;

    public float maxTempoDeReacao = 5;
    /// <summary>
    /// Each recycled slot has a 1 in probabilidadeItens chance of becoming an item, so 10 gives a
    /// 10% roll.
    /// </summary>
    public int probabilidadeItens = 10;
    /// <summary>
    /// Seconds added per correct answer, capped at maxTempoDeReacao by IncrementarTempoDeReacao.
    /// </summary>
    public float incrementoDeTempoAoAcertar = 0.25f;
    public int custoParaReviver = 1;
    public float espacamentoVeiculos;
    public float espacamentoEntreColunas = 4;
    public float tempoInicialDeReacao;
    
    
    /// <summary>
    /// ReordenarPool picks from this array with equal chance, so it needs at least one entry
    /// whenever an item can spawn.
    /// </summary>
    public Item[] itens; // 0 -> relógio, 1 -> congelar
    public GameObject prefabHUD;

    public float maxTempoParaReviver;

    

    [Header("Áudio")]
    public AudioClip voltarAoMenuAc;
    public AudioClip pegarMoedaAc;
    public AudioClip ladoErradoAc;
    public AudioClip acabouTempoAc;

    
    

    /// <summary>
    /// The live queue: index 0 is the slot the next input is judged against, and the rest move one
    /// step closer after each input.
    /// </summary>
    private ArrayList slots;
    /// <summary>
    /// Answered slots still on screen, created on first use; once it holds more than four, the
    /// oldest is recycled.
    /// </summary>
    private ArrayList slotsVencidos;

    private GameObject prefabVeiculo;

    private float tempoDeReacao;

    private bool gameOver;
    private bool efetivouGameOver;

    /// <summary>
    /// Spawn position of the next slot. Start advances it once per vehicle, and ReordenarPool pulls
    /// it back once when recycling begins.
    /// </summary>
    private Vector3 posVeiculo;

    /// <summary>
    /// False while a freeze item is active; it also blocks the time bonus and new items.
    /// </summary>
    private bool reduzirTempo;

    private bool setupCompleto;
    private bool partidaIniciada;

    /// <summary>
    /// True while the accelerate item answers for the player; no new items spawn meanwhile.
    /// </summary>
    private bool automatico;

    private PlayerControls playerControls;
    private PlayerStatusGame playerStatus;

    /// <summary>
    /// The vehicle hidden while an item holds its place; it takes the item's position when the item
    /// is collected and is cleared when recycled.
    /// </summary>
    private Veiculo veiculoInativoParaItem;

    /// <summary>
    /// Seconds of timer lost per second of play; it rises by 0.2 each time the score reaches
    /// ptsParaAumentoDaTaxaRedTmp, which then moves up by 100, so at 100 points the rate becomes
    /// 1.2 and the next step is at 200.
    /// </summary>
    private float taxaDeReducaoDoTempo = 1;

    private int ptsParaAumentoDaTaxaRedTmp = 100;

    private float tempoParaReviver;

    private bool atualizouPosVeiculo;
    /// <summary>
    /// Limits the rewarded video coin doubling to once per match.
    /// </summary>
    private bool dobrouMoedas;

    private MotivoGameOver motivoGameOver; 
    private AcaoPosGameOver acaoPosGameOver;

    /// <summary>
    /// Keeps a second click from starting another exit coroutine.
    /// </summary>
    private bool saindoDoGameOver;

    private ConquistasManager conquistasManager;
    private PlacaresManager placaresManager;

    /// <summary>
    /// Static, so it outlives the scene; while it is non-null no further item is spawned.
    /// </summary>
    static Item itemInstanciado = null;

    /// <summary>
    /// Static, so other scripts can read it through JogoEmPausa and it survives scene loads;
    /// VoltarAoMenu unpauses before leaving for that reason.
    /// </summary>
    static bool jogoEmPausa = false;

    // Timestamp pra controlar o tempo que está vendo vídeos pra ganhar moedinhas
    private static float tmpUltimoAdVisto = 0;
    
    /// <summary>
    /// Reset on pausing and set by either option toggle, so options are saved on resume only when
    /// something changed.
    /// </summary>
    private bool alterouOpcoesDeJogo;

    /// <summary>
    /// Sending the app to the background mid-match opens the pause menu; returning does not resume,
    /// so the player must unpause.
    /// </summary>
    public void OnApplicationPause(bool pauseStatus)
    {
       if(pauseStatus)
       {
           if(!jogoEmPausa && !gameOver)
           {
               PauseToggle();
           }
       }
    }
    
    #region Pausar
    public delegate void AcaoPausar(bool emPausa);
    /// <summary>
    /// Raised at the end of every PauseToggle that changes state, carrying the new pause state.
    /// </summary>
    public event AcaoPausar EventoPauseToggle;

    /// <summary>
    /// The HUD owns the toggle and returns the new state; without a HUD the sound is treated as off
    /// and muted. The click plays only after the volume is restored, so it is audible.
    /// </summary>
    private void ToggleAudio()
    {
        bool somAtivado = false;
        
        if(HUDHelperGame.GetInstance())
        {
           somAtivado = HUDHelperGame.GetInstance().ToggleAudio();   
        }

        if(somAtivado)
        {
            AudioListener.volume = 1;
            UIAudioHelper.ClickBotao();
        }
        else
        {
            AudioListener.volume = 0;
        }

        AnalyticsHelper.ToggleOpcaoEvent("Pausa", "Som", somAtivado);
        playerStatus.SetSom(somAtivado);

        alterouOpcoesDeJogo = true;
    }

    /// <summary>
    /// A single vibration on enabling gives immediate feedback that the option works.
    /// </summary>
    private void ToggleVibrar()
    {
        bool ativarVibracao = false;

        if(HUDHelperGame.GetInstance())
        {
           ativarVibracao = HUDHelperGame.GetInstance().ToggleVibrate();
        }

        UIAudioHelper.ClickBotao();

        playerStatus.vibrar = ativarVibracao;

        AnalyticsHelper.ToggleOpcaoEvent("Pausa", "Vibrar", ativarVibracao);

        if(ativarVibracao)
        {
            Handheld.Vibrate();
        }

        alterouOpcoesDeJogo = true;
    }

    #endregion
    
    #region Métodos estáticos
    public static GameManager GetInstance()
    {
        return gmInstance;
    }

    public static void SetItemInstanciado(Item itIns)
    {
        itemInstanciado = itIns;
    }

    public static bool JogoEmPausa()
    {
        return jogoEmPausa;
    }

    /// <summary>
    /// Asks Unity Ads whether the "rewardedVideo" placement can be shown right now.
    /// </summary>
    public static bool TemVideoAds()
    {
        return Advertisement.IsReady("rewardedVideo");
    }
    #endregion

    #region Awake, Start E Update
    /// <summary>
    /// Setting the singleton and spawning the HUD here, before any Start runs, lets other
    /// components and this Start find both instances.
    /// </summary>
    private void Awake()
    {
        gmInstance = this;

        conquistasManager = ConquistasManager.GetInstance();
        placaresManager = PlacaresManager.GetInstance();

        Instantiate(prefabHUD, Vector3.zero, Quaternion.identity);
    }
    /// <summary>
    /// Order matters: the player components and vehicle prefab must be read before the spawn loop,
    /// because InstanciarInimigo uses prefabVeiculo and ReordenarPool reads playerStatus.
    /// </summary>
    void Start()
    {
        AnalyticsHelper.VisitouTela("In Game");

        if(jogador)
        {
          playerControls = jogador.GetComponent<PlayerControls>();  
          playerStatus = jogador.GetComponent<PlayerStatusGame>();
        }
        

        if(LevelManager.GetInstance())
        {
           prefabVeiculo = LevelManager.GetPrefabDoVeiculo(); 
           AnalyticsHelper.IniciouNivel(LevelManager.GetNomeDoNivel());
        }

        if(HUDHelperGame.GetInstance())
        {
            HUDHelperGame.GetInstance().GetBotaoJogarDeNovo().onClick.AddListener(JogarDeNovo);
            HUDHelperGame.GetInstance().GetBotaoMenu().onClick.AddListener(VoltarAoMenu);
            HUDHelperGame.GetInstance().GetBotaoAssistirVideo().onClick.AddListener(AssistirVideo);
            HUDHelperGame.GetInstance().btTwitter.onClick.AddListener(Tweetar);
        }
        

        slots = new ArrayList();

        tempoDeReacao = tempoInicialDeReacao;
        reduzirTempo = true;

        // Instanciando veículos
        int i;

        for(i = 0; i < qtdVeiculos; i++)
        {
            // With the player at x 0 and spacing 3, vehicles spawn at x 3, 6, 9 and so on;
            // ReordenarPool mirrors x for the left column.
            posVeiculo = jogador.transform.position + new Vector3(espacamentoVeiculos * (i + 1), 0, 0);
            InstanciarInimigo();
        }

        // Atualizando a posição do tempo de reação no HUD
        HUDHelperGame.GetInstance().AtualizarTempoDeReacao(tempoDeReacao / maxTempoDeReacao);

        // ProcessarInput ignores input until this is set.
        setupCompleto = true;
    }

    private void IniciarPartida()
    {
        partidaIniciada = true;
        if(HUDHelperGame.GetInstance())
        {
            HUDHelperGame.GetInstance().PartidaIniciada();
        }
    }

    // Processa o input do usuário de acordo com a direção escolhida
    public void ProcessarInput(Direcao dir)
    {
        // The first valid input starts the match, which also starts the timer in Update.
        if(!gameOver && setupCompleto)
        {
            if(!partidaIniciada)
            {
                IniciarPartida();
            }

            AtualizarPosicoes(dir);
        }
    }

    // Instancia um veículo
    private void InstanciarInimigo(){

        GameObject veiculo = Instantiate(prefabVeiculo, posVeiculo, Quaternion.identity);
        Slot veiculoSlot = veiculo.GetComponent<Slot>();
        ReordenarPool(veiculoSlot);
        
    }

    // Incrementa o tempo de reação
    private void IncrementarTempoDeReacao(float valor)
    {
        if(!gameOver)
        {
          tempoDeReacao += valor;
          if(tempoDeReacao > maxTempoDeReacao) tempoDeReacao = maxTempoDeReacao;
        }

    }

    /// <summary>
    /// The timer drains only after the first input; once it reaches zero Errou runs once, because
    /// gameOver makes later frames return early.
    /// </summary>
    void Update()
    {
        if(gameOver)
        {
            if(!efetivouGameOver)
            {
                tempoParaReviver -= Time.deltaTime;
                if(tempoParaReviver <= 0)
                {
                    tempoParaReviver = 0;
                    EfetivarGameOver();
                }
            }
            // After game over the timer and HUD bar below are no longer updated, so the bar stays
            // where it stopped.
            return;
        }

        if(partidaIniciada)
        {
            if(tempoDeReacao <= 0)
            {
                Errou(MotivoGameOver.FIM_DO_TEMPO);
                // Clamping to zero keeps the HUD bar from showing a negative fraction.
                tempoDeReacao = 0;
                if(acabouTempoAc)
                {
                    AudioSource.PlayClipAtPoint(acabouTempoAc, Camera.main.transform.position);
                }
            }
            else if (reduzirTempo)
            {
                // Example: at rate 1.2, a 0.5 second frame removes 0.6 seconds.
                tempoDeReacao -= Time.deltaTime * taxaDeReducaoDoTempo;
            }

            // Atualizando a posição do tempo de reação no HUD
            HUDHelperGame.GetInstance().AtualizarTempoDeReacao(tempoDeReacao / maxTempoDeReacao);
        }
    }
#endregion
    
    #region Processamento de veículos
    // Atualiza as posições dos veículos
    private void AtualizarPosicoes(Direcao dirEscolhida)
    {
        // The front slot is judged and every other slot steps one spacing toward the player. Steps
        // are added to the target position rather than the current one, so fast inputs accumulate
        // even before a slot finishes moving.
        Slot veiculoCerto = null;
        bool acertouLado = true;
        

        foreach(Slot sl in slots)
        {
            if(slots.IndexOf(sl) == 0)
            {
                veiculoCerto = sl;
                if(dirEscolhida != veiculoCerto.GetDirecao())
                {
                    acertouLado = false;
                }
            }
            else
            {
                switch(sl.GetDirecao()){
                    case Direcao.ESQUERDA:
                    // Left slots sit at negative x, so adding the spacing moves them toward the
                    // player; z is reset to their column.
                    sl.SetPosicaoDestino(new Vector3(sl.GetPosicaoDestino().x + espacamentoVeiculos, sl.transform.position.y, -espacamentoEntreColunas));
                    break;
                    case Direcao.DIREITA:
                    sl.SetPosicaoDestino(new Vector3(sl.GetPosicaoDestino().x - espacamentoVeiculos, sl.transform.position.y, espacamentoEntreColunas));
                    break;

                }
                
            }

        }

        

        // FIM DO JOGO
        if(veiculoCerto)
        {
          // On a wrong side the front slot stays in the queue and the match ends.
          if(!acertouLado)
          {

             if(playerStatus.vibrar)
             {
                Handheld.Vibrate();
             }
             Errou(MotivoGameOver.LADO_ERRADO);

             if(ladoErradoAc)
             {
                 AudioSource.PlayClipAtPoint(ladoErradoAc, Camera.main.transform.position);
             }


          }
          else
          {
            playerStatus.AddPonto(1);
            if(playerStatus.GetPontuacao() >= ptsParaAumentoDaTaxaRedTmp)
            {
                ptsParaAumentoDaTaxaRedTmp += 100;
                taxaDeReducaoDoTempo += 0.2f;
            }
            // No time bonus while the timer is frozen.
            if(reduzirTempo)
            {
                IncrementarTempoDeReacao(incrementoDeTempoAoAcertar);
            }
            

            // A vehicle pays its coins when it carries a drop, is deactivated, and is then moved
            // to the answered slots below.
            if(veiculoCerto.GetType().IsSubclassOf(typeof(Veiculo)))
            {
                    Veiculo vecSelecionado = (Veiculo)veiculoCerto;
                    if(vecSelecionado.TemDrop() && acertouLado)
                    {
                        playerStatus.AddMoedas(vecSelecionado.GetMoedas(), false);
                        UIAudioHelper.TocarClipe(pegarMoedaAc);
                    }

                    vecSelecionado.Desativar();
            }
            else if(veiculoCerto.GetType() == typeof(Item))
            {
                   // An item is taken out of the queue and its effect applied; the hidden vehicle
                   // takes the item's target and is passed on in its place, so the item itself is
                   // never recycled.
                   slots.Remove(veiculoCerto);
                   Item itemSelecionado = (Item)veiculoCerto;

                   itemSelecionado.Coletou();

                   ProcessarItem(itemSelecionado.tipoDoItem);

                   if(veiculoInativoParaItem)
                   {
                      veiculoInativoParaItem.SetPosicaoDestino(itemSelecionado.GetPosicaoDestino());
                      veiculoCerto = veiculoInativoParaItem;                      
                   }
            }
            
            // Remove does nothing if the slot was already removed in the item branch.
            slots.Remove(veiculoCerto);
            AddSlotVencido(veiculoCerto);
          }
            

            
        }

    }


    /// <summary>
    /// Each answered slot is appended and all of them step one spacing further. When a fifth one
    /// arrives, count 5 exceeds 4, so the oldest is removed, reset and sent back to the queue,
    /// which keeps the number of objects constant.
    /// </summary>
    private void AddSlotVencido(Slot slotVencido)
    {
        if(slotsVencidos == null)
        {
            slotsVencidos = new ArrayList();
        }

        slotsVencidos.Add(slotVencido);
        Slot sleliminado = null;

        foreach(Slot sl in slotsVencidos)
        {
            if(slotsVencidos.IndexOf(sl) == 0) { sleliminado = sl;} 

                switch(sl.GetDirecao()){
                    case Direcao.ESQUERDA:
                    sl.SetPosicaoDestino(new Vector3(sl.GetPosicaoDestino().x + espacamentoVeiculos, sl.transform.position.y, -espacamentoEntreColunas));
                    break;
                    case Direcao.DIREITA:
                    sl.SetPosicaoDestino(new Vector3(sl.GetPosicaoDestino().x - espacamentoVeiculos, sl.transform.position.y, espacamentoEntreColunas));
                    break;

                }
        }

        if(sleliminado && slotsVencidos.Count > 4)
        {
            slotsVencidos.Remove(sleliminado);
            if(sleliminado.GetType().IsSubclassOf(typeof(Veiculo)))
            {
                    // When the recycled vehicle is the one an item replaced, the item object is
                    // destroyed and the static reference cleared so another item can spawn.
                    if(sleliminado == veiculoInativoParaItem)
                    {
                        veiculoInativoParaItem = null;
                        
                        Destroy(itemInstanciado.gameObject);
                        itemInstanciado = null;
                        
                    }
                    Veiculo veiculoEliminado = (Veiculo)sleliminado;
                    veiculoEliminado.Reiniciar();
            }
            
            ReordenarPool(sleliminado);
        }

    }

    /// <summary>
    /// Places a slot at the back of the queue. The first call after recycling starts pulls
    /// posVeiculo back by four spacings, only once: with the player at x 0, spacing 3 and ten
    /// vehicles, recycled slots appear at x 18 instead of 30.
    /// </summary>
    private void ReordenarPool(Slot slot)
    {
        if(slotsVencidos != null && !atualizouPosVeiculo)
        {
            posVeiculo -= new Vector3(espacamentoVeiculos * 4, 0, 0);
            atualizouPosVeiculo = true;
        }

        slot.transform.position = posVeiculo;
        // Definimos se o veículo aparecerá na esquerda ou direita
        Direcao lado = (Direcao)Random.Range(0, 2);
        if(lado == Direcao.ESQUERDA)
        {
            // The left column mirrors x to negative and turns the model to face the other way.
            slot.transform.position = new Vector3(slot.transform.position.x * -1, slot.transform.position.y, -espacamentoEntreColunas);
            slot.transform.eulerAngles = new Vector3(0, -90, 0); // Invertendo o veículo
            slot.SetDirecao(Direcao.ESQUERDA);

        }
        else if(lado == Direcao.DIREITA)
        {
            slot.transform.position = new Vector3(slot.transform.position.x, slot.transform.position.y, espacamentoEntreColunas);
            slot.transform.eulerAngles = new Vector3(0, 90, 0);
            slot.SetDirecao(Direcao.DIREITA);
        }

        slot.gameObject.SetActive(true);

        //Colocando alguns itens aleatoriamente
        if(!automatico && !itemInstanciado && reduzirTempo && playerStatus.GetPontuacao() > 10)
        {
           int chanceDeItem = Random.Range(0, probabilidadeItens);
           
           if(chanceDeItem == 0)
           {
               // Reposicionando o veículo pra deixar o espaço do pedestre
               slots.Remove(slot);

               // The cast requires the slot being placed to be a Veiculo; it is hidden but kept so
               // it can return after the item is collected.
               veiculoInativoParaItem = (Veiculo)slot;
               veiculoInativoParaItem.gameObject.SetActive(false);

               // Instanciando item aleatoriamente
               GameObject newItem = itens[Random.Range(0, itens.Length)].gameObject;

               GameObject itemInstancia = Instantiate(newItem, Vector3.zero, Quaternion.identity);
               Slot itemInstanciaSlot = itemInstancia.GetComponent<Slot>();
               Item itemInstanciado = (Item)itemInstanciaSlot;

               // The item remembers which vehicle it stands in for.
               itemInstanciado.SetSlotQueOcupou(veiculoInativoParaItem);

               itemInstanciaSlot.SetDirecao(slot.GetDirecao());
               itemInstanciaSlot.transform.position = slot.transform.position;
               itemInstanciaSlot.transform.eulerAngles = slot.transform.eulerAngles;

               // From here on the item, not the vehicle, is queued.
               slot = itemInstanciaSlot;
               
           }
        }

        

        // Adiciona a nova posição do slot na lista

                   slots.Add(slot);
                   // The target starts at the spawn point, so later steps in AtualizarPosicoes
                   // count from here.
                   slot.SetPosicaoDestino(slot.transform.position);
    }

    #endregion

    #region FimDeJogo e Recovery
    /// <summary>
    /// Ends the match at once; the reason is kept for FinalizarPartida.
    /// </summary>
    private void Errou(MotivoGameOver motivo)
    {
        gameOver = true;
        motivoGameOver = motivo;
        EfetivarGameOver();
    }

    /// <summary>
    /// Destroying the PlayerControls component stops further input; the rest scores stars, records
    /// and analytics, then hands the result to playerStatus.
    /// </summary>
    private void EfetivarGameOver()
    {
        efetivouGameOver = true;
        
        if(playerControls)
        {
          Destroy(playerControls);
        }


        // Verificando as conquistas
        int qtdEstrelas = 0;
        // One star per 100 points, at most 5: 350 points gives 3.
        if(playerStatus.GetPontuacao() >= 500)
        {
            qtdEstrelas = 5;
        }
        else if(playerStatus.GetPontuacao() >= 400)
        {
            qtdEstrelas = 4;
        }
        else if(playerStatus.GetPontuacao() >= 300)
        {
            qtdEstrelas = 3;
        }
        else if(playerStatus.GetPontuacao() >= 200)
        {
            qtdEstrelas = 2;
        }
        else if(playerStatus.GetPontuacao() >= 100)
        {
            qtdEstrelas = 1;
        }

        int estrelasDif = 0;

        // Only an improvement is stored; estrelasDif is the number of new stars, so 1 stored and 3
        // earned gives 2.
        if(playerStatus.GetNivelAtivo() != null && playerStatus.GetNivelAtivo().estrelas < qtdEstrelas)
        {
            
            int dif = qtdEstrelas - playerStatus.GetNivelAtivo().estrelas;
            estrelasDif = dif;
            

            playerStatus.GetNivelAtivo().estrelas = qtdEstrelas;

            AnalyticsHelper.ConquistouEstrela(LevelManager.GetNomeDoNivel(), qtdEstrelas);
        }


        // Verificando conquistas por vezes de jogar no dia ou na noite.
        conquistasManager.VerificarDesempenho(LevelManager.GetNomeDoNivel(), LevelManager.EstaNoite(), playerStatus.GetPontuacao(), qtdEstrelas);

        // Salvando se houver novo recorde

        bool temNovoRecorde = false;

        // The record is compared against the saved maximum before FinalizarPartida runs.
        if(playerStatus.GetPontuacao() > playerStatus.GetPontuacaoMaxima())
        {

            placaresManager.AtualizarPlacar(LevelManager.GetNomeDoNivel(), playerStatus.GetPontuacao());
            temNovoRecorde = true;
        }

        if(temNovoRecorde)
        {
            HUDHelperGame.GetInstance().TemNovoRecorde();
        }

        // A score of zero is reported as a failed level, anything else as finished.
        if(playerStatus.GetPontuacao() == 0)
        {
            AnalyticsHelper.FalhouNivel(LevelManager.GetNomeDoNivel());
        }
        else
        {
            AnalyticsHelper.TerminouNivel(LevelManager.GetNomeDoNivel());
        }

        playerStatus.FinalizarPartida(LevelManager.GetNomeDoNivel(), estrelasDif, motivoGameOver);




    }

    public void JogarDeNovo()
    {

        if(!saindoDoGameOver)
        {
            UIAudioHelper.ClickBotao();
            // recarrega a cena
            StartCoroutine(IniciarSaidaDoGameOver(AcaoPosGameOver.JOGAR_DE_NOVO));
        }
        
    }

    /// <summary>
    /// During a match the game is unpaused first, because the static pause flag and timeScale 0
    /// would otherwise carry into the menu.
    /// </summary>
    public void VoltarAoMenu()
    {
        if(!saindoDoGameOver)
        {
            UIAudioHelper.ClickBotao();
            AnalyticsHelper.SaiuDoNivel(LevelManager.GetNomeDoNivel());
            if(gameOver)
            {
                StartCoroutine(IniciarSaidaDoGameOver(AcaoPosGameOver.VOLTAR_AO_MENU));
            }
            else
            {
                if(jogoEmPausa)
                {
                    PauseToggle();
                }

               SceneManager.LoadScene("Menu");
            }
        }
        
    }

    private void Tweetar()
    {
        AnalyticsHelper.CompartilharNoTwitter();

        // The message is escaped so it can go into the tweet URL's query string.
        string url = "https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(Textos.GetInstance().GetMsgTwitter(playerStatus.GetPontuacao()));

        UIAudioHelper.ClickBotao();
        Application.OpenURL(url);
    }

    /// <summary>
    /// Fades out, waits half a second of scaled time, then shows an interstitial unless ads were
    /// removed or one was seen in the last 40 seconds. A zero timestamp allows the first one. With
    /// an ad, the scene loads when it closes through AoFechar; otherwise it loads right away.
    /// </summary>
    IEnumerator IniciarSaidaDoGameOver(AcaoPosGameOver destino)
    {
        // Fazendo com que a tela seja mascarada

        saindoDoGameOver = true;
        acaoPosGameOver = destino;

        HUDHelperGame.GetInstance().FadeOut();

        yield return new WaitForSeconds(0.5f);

        

        bool temAnuncio = false;

        if(!InterstitialAdHelper.RemoveuAds())
        {

            // Verificando se tá na cooldown de ADS
            float tmpSemVerAd = Time.time - tmpUltimoAdVisto;
            // Example: last ad at 100 s and now 130 s gives 30, so no ad is shown.
            if(tmpSemVerAd > 40 || tmpUltimoAdVisto == 0)
            {
                InterstitialAdHelper adHelper = InterstitialAdHelper.GetInstance();
                if(adHelper != null && adHelper.GetAnuncio() != null && adHelper.GetAnuncio().IsLoaded())
                {
                    temAnuncio = true;

                    // Adicionando o evento ao fechar o anúncio
                    adHelper.AoFechar += CarregarCena; 

                    // reiniciando o timestamp do anúncio
                    tmpUltimoAdVisto = Time.time;
                    adHelper.MostrarAnuncio();
                }
            }
        }
        

        if(!temAnuncio)
        {
            CarregarCena();
        }
    }
    
    /// <summary>
    /// Unsubscribing first keeps this from running again on a later ad close; a new ad is requested
    /// before the scene loads.
    /// </summary>
    private void CarregarCena()
    {
        InterstitialAdHelper adHelper = InterstitialAdHelper.GetInstance();
        
        if(adHelper != null)
        {
            adHelper.AoFechar -= CarregarCena;

            adHelper.RequisitarAnuncio();
        }

        switch(acaoPosGameOver)
        {
            case AcaoPosGameOver.JOGAR_DE_NOVO:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            break;

            case AcaoPosGameOver.VOLTAR_AO_MENU:
                SceneManager.LoadScene("Menu");
            break;
        }

        
    }
    /// <summary>
    /// Works once per match and does nothing when the video isn't ready.
    /// </summary>
    public void AssistirVideo()
    {
        if(dobrouMoedas)
           return;
        
        UIAudioHelper.ClickBotao();

        if (Advertisement.IsReady ("rewardedVideo")) {

            AnalyticsHelper.AnuncioFoiIniciado(true, UnityEngine.Analytics.AdvertisingNetwork.UnityAds, "Tela de Pontos");

            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show ("rewardedVideo", options);
        }


    }

    /// <summary>
    /// Only Finished pays: the coins collected this match are added again, doubling them, and the
    /// inventory is saved. It also restarts the interstitial cooldown; Skipped and Failed give
    /// nothing.
    /// </summary>
    private void HandleShowResult (ShowResult result)
    {
        switch (result) {
        case ShowResult.Finished:
            AnalyticsHelper.TerminouDeVerAnuncio(true, UnityEngine.Analytics.AdvertisingNetwork.UnityAds, "Tela de Pontos");
            // reiniciando o timestamp do anúncio
            tmpUltimoAdVisto = Time.time;

            playerStatus.AddMoedas(playerStatus.GetMoedasColetadas(), true);
            playerStatus.SalvarSomenteInventario();

            if(HUDHelperGame.GetInstance())
            {
               HUDHelperGame.GetInstance().DobrouMoedas();
            }
             
            dobrouMoedas = true;
            break;
        case ShowResult.Skipped:
            AnalyticsHelper.CancelouAnuncio(true, UnityEngine.Analytics.AdvertisingNetwork.UnityAds, "Tela de Pontos");
            // Deixa pra lá
            break;
        case ShowResult.Failed:
            break;
    }
}





    #endregion

    #region Sistema de Itens

    /// <summary>
    /// Ignored after game over. INC_TEMPO adds the full maximum, which the cap turns into a full
    /// bar; ACELERAR starts 5 seconds of autopilot and does not stack.
    /// </summary>
    public void ProcessarItem(TipoItem tipoItem)
    {
        if(gameOver)
           return;

        switch(tipoItem)
        {
            case TipoItem.CONGELAR:
              StartCoroutine(CongelarTempo());
            break;

            case TipoItem.INC_TEMPO:
              IncrementarTempoDeReacao(maxTempoDeReacao);
            break;

            case TipoItem.ACELERAR:
              if(!automatico)
              {
                 IniciarModoAutomatico(5);
              }
            break;
            case TipoItem.REVIVE:
            playerStatus.AddRevive(1);
            break;
        }
    }

    /// <summary>
    /// Stops the timer from draining for 5 seconds of scaled time and shows the frozen bar on the
    /// HUD.
    /// </summary>
    private IEnumerator CongelarTempo()
    {
        reduzirTempo = false;

        if(HUDHelperGame.GetInstance())
        {
            HUDHelperGame.GetInstance().CongelarBarraDeTempo();
        }

        yield return new WaitForSeconds(5);
        
        if(HUDHelperGame.GetInstance())
        {
            HUDHelperGame.GetInstance().DescongelarBarraDeTempo();
        }
        
        reduzirTempo = true;
    }

    /// <summary>
    /// The player's control component is disabled so only the autopilot answers.
    /// </summary>
    private void IniciarModoAutomatico(float duracao)
    {
        if(playerControls)
        {
            playerControls.enabled = false;
        }
           
        
        automatico = true;

        StartCoroutine(Automatizar(duracao));
    }

    /// <summary>
    /// Every 0.2 seconds it answers the front slot with its own side through ProcessarInput, so
    /// points and time bonuses apply as for the player. When the counter clears automatico the loop
    /// ends and controls are re-enabled if they still exist, since game over destroys them.
    /// </summary>
    private IEnumerator Automatizar(float duracao)
    {
        StartCoroutine(IniciarContagemDaAutomatizacao(duracao));
        while(automatico)
        {
          yield return new WaitForSeconds(0.2f);   
          foreach(Slot sl in slots)
          {
            if(slots.IndexOf(sl) == 0)
            {
               playerControls.AtualizarCancelas(sl.GetDirecao());
               ProcessarInput(sl.GetDirecao());
               break;
            }
          }
        }

        if(playerControls)
        {
            playerControls.enabled = true;
        }
        
    }

    private IEnumerator IniciarContagemDaAutomatizacao(float duracao)
    {
        yield return new WaitForSeconds(duracao);
        automatico = false;
    }
    #endregion

    #region  Pausa
    /// <summary>
    /// Ignored before the first input. Pausing sets timeScale to 0, which stops the timer and any
    /// WaitForSeconds. Option listeners are added on pause and removed on resume, so they never
    /// stack across pauses.
    /// </summary>
    public void PauseToggle()
    {

        if(!partidaIniciada)
            return;

        jogoEmPausa = !jogoEmPausa;

        if(jogoEmPausa)
        {
            UIAudioHelper.Pausar();
            Time.timeScale = 0;
            AnalyticsHelper.PausouJogo();


            alterouOpcoesDeJogo = false;
            // Criando os eventos dos botões de configuração da tela de pausa

            if(HUDHelperGame.GetInstance())
            {
               HUDHelperGame.GetInstance().toggleVibrate.onClick.AddListener(ToggleVibrar);
               HUDHelperGame.GetInstance().toggleAudio.onClick.AddListener(ToggleAudio);

               HUDHelperGame.GetInstance().AtualizaBotoesOpcoes(playerStatus.GetSom(), playerStatus.vibrar);
            }
        }
        else
        {
            AnalyticsHelper.RetomouJogo();

            if(alterouOpcoesDeJogo)
            {
                playerStatus.SalvarSomenteOpcoes();
            }

            if(HUDHelperGame.GetInstance())
            {
                HUDHelperGame.GetInstance().toggleVibrate.onClick.RemoveListener(ToggleVibrar);
                HUDHelperGame.GetInstance().toggleAudio.onClick.RemoveListener(ToggleAudio);
            }

            Time.timeScale = 1;
            UIAudioHelper.Retomar();

        }

        // Subscribers receive the new pause state.
        EventoPauseToggle(jogoEmPausa);

    }
    #endregion
}
