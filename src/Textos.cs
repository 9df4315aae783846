/*
 * Holds the UI strings for the current language, with English as the default. GetInstance builds a
 * shared instance the first time it is needed. RenovarInstance replaces that instance with the
 * Portuguese subclass when PlayerStatus reports Portuguese, and with the English base otherwise.
 * Callers therefore have to call RenovarInstance after a language change and read the fields
 * again. Textos_BR sets its own text in its constructor and overrides the Twitter message.
 */
using UnityEngine;


public class Textos
{
    /// <summary>
    /// The fields are public and can be changed, so assigning one changes that text for every
    /// reader until the next RenovarInstance.
    /// </summary>
    public string sim = "Yes";
    public string nao = "No";
    public string sair = "Quit";
    public string moedas = "coins";
    public string msg01 = "Loading store...";
    public string msg02 = "Store unavailable right now.\nPlease, try again later.";
    public string vibrar = "Vibrate";
    public string svBateria = "Save Battery";
    public string audio = "Audio";
    public string versao = "Version";
    public string idioma = "Language";
    public string configuracoes = "Settings";
    public string jogoPausado = "Game Paused";
    public string ladoErrado = "Wrong side";
    public string fimDoTempo = "Time over";
    public string melhor = "Best";
    public string msg03 = "No bonus available";
    public string resultados = "Results";
    public string bonus = "Bonus";
    public string msg04 = "Double coins ->";
    public string novoMelhor = "New best";
    public string msgSocial = "Blocky Gate has Achievements and Leaderboards. Click on the big button bellow to login with Google Games and unlock those features.";
    public string conectandoSocial = "Connecting to Google Games. Please, wait.";
    public string conectado = "Connected";
    public string falhouConexao = "Connection failed";
    public string agoraNao = "Not now";
    public string sombras = "Shadows";
    public string sincronizando = "synching data...";
    public string criadoPor = "Created by";
    public string musicaPor = "Music by";
    public string sonsPor = "Sound by";
    public string sobre = "About";
    public string resgatar = "Retrieve";
    public string msg05 = "Retrieving purchases. Please, wait.";
    public string msg06 = "Automatic ads removed";
    public string removerAds = "Remove Ads";


    public virtual string GetMsgTwitter(int pontos)
    {
        string str = "I've just scored " + pontos.ToString() + " points playing #BlockyGate";
        str += " on my #Android";
        return str;
    }

    /// <summary>
    /// Shared by every caller; built on the first GetInstance and replaced by RenovarInstance.
    /// </summary>
    private static Textos instance;

    public static Textos GetInstance()
    {
        // The null check catches only the first access; a later language change is not picked up
        // here.
        if (instance == null)
        {
            Textos.RenovarInstance();
        }

        return instance;
    }

    public static void RenovarInstance()
    {
        PlayerStatus playerStatus = PlayerStatus.GetInstance();
        SystemLanguage idioma = playerStatus.GetIdioma();
        
        // Only Portuguese has a translation; every other language gets the English base.
        switch (idioma) {
            case SystemLanguage.Portuguese:
                instance = new Textos_BR();
                break;
            default:
                instance = new Textos();
                break;
        }
    }


    /// <summary>
    /// Private and nested, so only RenovarInstance can create it.
    /// </summary>
    private class Textos_BR : Textos
    {
        /// <summary>
        /// The base field initializers run before this constructor body, so each assignment here
        /// replaces the English text; any field not assigned here keeps its English value.
        /// </summary>
        public Textos_BR()
        {
            sim = "Sim";
            nao = "Não";
            sair = "Sair";
            moedas = "Moedas";
            msg01 = "Carregando loja...";
            msg02 = "Loja indisponível no momento.\nPor favor, tente mais tarde.";
            vibrar = "Vibrar";
            svBateria = "Poupar Bateria";
            audio = "Áudio";
            versao = "Versão";
            idioma = "Idioma";
            configuracoes = "Configurações";
            jogoPausado = "Jogo em pausa";
            ladoErrado = "Lado errado";
            fimDoTempo = "Acabou o tempo";
            melhor = "Melhor";
            msg03 = "Sem bônus no momento";
            resultados = "Resultados";
            bonus = "Bônus";
            msg04 = "Dobrar moedas ->";
            novoMelhor = "Novo melhor";
            msgSocial = "Blocky Gate tem Conquistas e Placares. Clique no botão grande abaixo para se conectar ao Google Games e desbloquear essas funções.";
            conectandoSocial = "Conectando ao Google Games. Por favor, aguarde.";
            conectado = "Conectado";
            falhouConexao = "A conexão falhou";
            agoraNao = "Agora não";
            sombras = "Sombras";
            sincronizando = "sincronizando dados...";
            criadoPor = "Criado por";
            musicaPor = "Música";
            sonsPor = "Efeitos sonoros";
            sobre = "Sobre";
            resgatar = "Resgatar";
            msg05 = "Resgatando compras. Por favor, aguarde.";
            msg06 = "Anúncios automáticos removidos";
            removerAds = "Remover anúncios";
        }

        public override string GetMsgTwitter(int pontos)
        {
            // For example, 120 gives "Eu acabei de fazer 120 pontos jogando #BlockyGate no meu
            // #Android".
            string str = "Eu acabei de fazer " + pontos.ToString() + " pontos jogando #BlockyGate";
            str += " no meu #Android";
            return str;
        }
    }
}
