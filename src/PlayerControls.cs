/*
 * Turns HUD button clicks and pause keys into gate actions. Start gets the GameManager and wires
 * up the HUD buttons and the pause event. Each directional click goes through InputViaGUI to
 * EfetivarInput, which ignores input while paused, may swap the side, animates the gate with a
 * sound, and passes the direction to GameManager.ProcessarInput. OnEnable and OnDisable show and
 * hide the HUD control group, and OnDestroy destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControls : MonoBehaviour
{
    public bool inverterControles;

    //Referencias
    public Animator cancelaDireitaAnim;
    public Animator cancelaEsquerdaAnim;

    public GameObject eixoCancela;

    public AudioSource audioSrc;

    //Controle    
    GameManager gm;

    void OnEnable()
    {
        if (HUDHelperGame.GetInstance())
        {
            HUDHelperGame.GetInstance().grupoControles.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (HUDHelperGame.GetInstance())
        {
            HUDHelperGame.GetInstance().grupoControles.SetActive(false);
        }

    }

    void OnDestroy()
    {
        if (HUDHelperGame.GetInstance())
        {
            Destroy(HUDHelperGame.GetInstance().grupoControles);
        }
    }

    void EfetivarInput(Direcao dir)
    {
        // The pause check comes first, so a paused game gets no gate animation, no sound and no
        // input.
        if (GameManager.JogoEmPausa()) return;

        // With inverterControles false, ESQUERDA becomes DIREITA and any other direction becomes
        // ESQUERDA; for example, the left button opens the right gate. With it true, the direction
        // passes through unchanged.
        if (!inverterControles)
        {
            if (dir == Direcao.ESQUERDA)
            {
                dir = Direcao.DIREITA;
            }
            else
            {
                dir = Direcao.ESQUERDA;
            }
        }
        
        // The gate animates with the final, possibly swapped, direction, so the gate that opens
        // matches the direction GameManager receives.
        AtualizarCancelas(dir);

        gm.ProcessarInput(dir);

    }

    public void SomAbrirCancela()
    {
        if (audioSrc)
        {
            audioSrc.Play();
        }
    }

    public void AtualizarCancelas(Direcao dir)
    {
        // CIMA and BAIXO open no gate but still play the sound below.
        switch (dir)
        {
            case Direcao.DIREITA:
                cancelaDireitaAnim.SetTrigger("Abrir");                
                break;
            case Direcao.ESQUERDA:
                cancelaEsquerdaAnim.SetTrigger("Abrir");                
                break;
            default:
                break;
        }
        SomAbrirCancela();
    }


    // Use this for initialization
    void Start()
    {
        // gm is set here and used by every input and pause path below.
        gm = GameManager.GetInstance();

        if (HUDHelperGame.GetInstance())
        {
            HUDHelperGame.GetInstance().btEsquerda.onClick.AddListener(BtGUIEsquerda);
            HUDHelperGame.GetInstance().btDireita.onClick.AddListener(BtGUIDireita);
            HUDHelperGame.GetInstance().btPause.onClick.AddListener(BtGUIPause);

            // The pause and menu hooks are wired only when a GameManager exists; the directional
            // buttons are wired either way.
            if (gm)
            {
                gm.EventoPauseToggle += HUDHelperGame.GetInstance().AtualizarHUDemPausa;
                HUDHelperGame.GetInstance().menuDoEmPausa.onClick.AddListener(gm.VoltarAoMenu);
            }

        }
    }

    void Update()
    {
        // The Pause and Escape keys do the same as the HUD pause button.
        if (Input.GetKeyDown(KeyCode.Pause) || Input.GetKeyDown(KeyCode.Escape))
        {
            BtPause();
        }

    }

  
    void InputViaGUI(Direcao dir)
    {
        EfetivarInput(dir);
    }

    public void BtGUIDireita()
    {
        InputViaGUI(Direcao.DIREITA);
    }

    public void BtGUIEsquerda()
    {
        InputViaGUI(Direcao.ESQUERDA);
    }

    void BtGUIPause()
    {
        BtPause();
    }

    void BtPause()
    {
        gm.PauseToggle();
    }
}
