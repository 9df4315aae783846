/*
 * Fills the settings menu labels from the shared Textos. OnEnable reloads them each time the menu
 * appears. AlterouIdioma shows the chosen language name, rebuilds Textos for that language and
 * reloads the labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextosMenuOpcoes : MonoBehaviour
{
    public string codigoVersao;

    //referencias
    public Text cabecalho;
    public Text idioma;
    public Text bateria;
    public Text som;
    public Text vibrar;
    public Text versao;
    public Text idiomaEscolhido;
    public Text lbSocial;
    public Text lbSombras;
    public Text lbCriadoPor;

    public Text lbMusicBy;
    public Text lbSoundsBy;
    public Text lbSobre;

    public Text lbBtRemoverAds;

    Textos textos;

    void OnEnable(){
        // This label is set to a fixed name, not taken from Textos, so it stays the same in every
        // language.
        lbSocial.text = "Google Games";
        
        CarregarTextos();
    }

    public void AlterouIdioma(string i){
        idiomaEscolhido.text = i;

        // Textos is renewed before the reload so CarregarTextos reads the strings of the newly
        // chosen language.
        Textos.RenovarInstance();

        CarregarTextos();
    }

	public void CarregarTextos()
    {
        textos = Textos.GetInstance();

        cabecalho.text = textos.configuracoes;
        idioma.text = textos.idioma;
        bateria.text = textos.svBateria;
        som.text = textos.audio;
        vibrar.text = textos.vibrar;
        // The prefix is fixed text; the version comes from the inspector field codigoVersao.
        versao.text = "Blocky Gate - v" + codigoVersao;
        lbSombras.text = textos.sombras;

        lbCriadoPor.text = textos.criadoPor;

        lbMusicBy.text = textos.musicaPor;
        lbSoundsBy.text = textos.sonsPor;
        lbSobre.text = textos.sobre;

        lbBtRemoverAds.text = textos.removerAds;
    }
}
