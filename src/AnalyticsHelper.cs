using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/*
 * Classe que realiza o envio de informações estatísticas do jogo para analytics.  
 * */
public class AnalyticsHelper : MonoBehaviour {

    /*
     * Registro de eventos no Google Analytics, desativado nesta versão.
     * */
    private static void GoogleLogEvent(string categoria, string acao, string label, long value) {
    }

    /// <summary>
    /// Overloads that take fewer arguments, so callers can omit the label or the value. All three
    /// overloads do nothing, so only the Unity Analytics events are sent.
    /// </summary>
    private static void GoogleLogEvent(string categoria, string acao, string label) {
    }

    private static void GoogleLogEvent(string categoria, string acao) {
    }

    /**
     * Sobre as telas que as instâncias do usuário visitou.
     * */
    public static void VisitouTela(string nomeDaTela) {
        // Screen names are free strings. The menu sends "Menu Principal", "Menu Opções", "Obter
        // Presente" and "Tela Social", so a renamed screen shows up as a new one in the reports.
        AnalyticsEvent.ScreenVisit(nomeDaTela);
    }

    /**
     * Registro que o usuário acessou a tela principal da loja.
     * */
    public static void AbriuLoja() {
        // Always reported as a soft-currency store, including when the menu opens the ads store.
        AnalyticsEvent.StoreOpened(StoreType.Soft);
    }

    /**
     * Quando o usuário clica em algum item da loja para comprar, registra a informação e o id do produto clicado para ser retornado à análise.
     * */
    public static void ClicouEmItemDaLoja(string idDoitem) {
        AnalyticsEvent.StoreItemClick(StoreType.Soft, idDoitem);
        GoogleLogEvent("Item da Loja", "Comprou", idDoitem);
    }

    /**
     * Método a ser chamado quando é oferecido um anúncio aos usuários.
     * */
    public static void OferecerAnuncioParaVer(bool recompensado, AdvertisingNetwork rede, string local) {
        // The network is passed through unchanged. Only its name reaches the Google log as the
        // label, so "recompensado" and "local" are left out there.
        AnalyticsEvent.AdOffer(recompensado, rede, local);
        GoogleLogEvent("Video Ads", "Oferecido", rede.ToString());
    }

    /**
     * Método que é chamado quando um anúncio começa a ser exibido.
     * */
    public static void AnuncioFoiIniciado(bool recompensado, AdvertisingNetwork rede, string local) {
        // The gift screen calls this right after Advertisement.Show with rewarded true, UnityAds
        // and "Presente".
        AnalyticsEvent.AdStart(recompensado, rede, local);
        GoogleLogEvent("Video Ads", "Iniciado", rede.ToString());
    }

    /**
     * Este método é chamado quando uma publicidade é visualizada completamente.
     * */
    public static void TerminouDeVerAnuncio(bool recompensado, AdvertisingNetwork rede, string local) {
        AnalyticsEvent.AdComplete(recompensado, rede, local);
        GoogleLogEvent("Video Ads", "Concluido", rede.ToString());
    }

    /**
     * Este método é chamado quando uma propaganda é fechada antes de ser finalizada.
     * */
    public static void CancelouAnuncio(bool recompensado, AdvertisingNetwork rede, string local) {
        // The gift screen reports a skipped video here, and a failed one is not reported at all.
        AnalyticsEvent.AdSkip(recompensado, rede, local);
        GoogleLogEvent("Video Ads", "Cancelado", rede.ToString());
    }

    /**
     * Evento que é chamado quando o usuário faz o login em alguma rede social.
     * */
    public static void ConectouAoSocial(AuthorizationNetwork rede) {
        // Sent on every login attempt from the menu, before the sign-in has finished.
        AnalyticsEvent.UserSignup(rede);
    }

    /**
     * Quando o jogador começa um nível.
     * */
    public static void IniciouNivel(string nomeDoNivel) {
        AnalyticsEvent.LevelStart(nomeDoNivel);
    }

    /**
     * Quando o usuário perde no nível.
     * */
    public static void FalhouNivel(string nomeDoNivel) {
        AnalyticsEvent.LevelFail(nomeDoNivel);
        GoogleLogEvent("Partida", "Falhou", nomeDoNivel);
    }

    /**
     * Quando o usuário conclui o nível.
     * */
    public static void TerminouNivel(string nomeDoNivel) {
        AnalyticsEvent.LevelComplete(nomeDoNivel);
        GoogleLogEvent("Partida", "Concluiu", nomeDoNivel);
    }

    /**
     * Quando o usuário sai do nível.
     * */
    public static void SaiuDoNivel(string nomeDoNivel) {
        AnalyticsEvent.LevelQuit(nomeDoNivel);
        GoogleLogEvent("Partida", "Saiu", nomeDoNivel);
    }

    /**
     * Este método é chamado quando o usuário decide compatilhar no Twitter.
     * */
    public static void CompartilharNoTwitter() {
        AnalyticsEvent.SocialShare(ShareType.TextOnly, SocialNetwork.Twitter);
    }

    /**
     * Quando o jogador conquistar uma estrela no nível.
     * */
    public static void ConquistouEstrela(string nomeNivel, int quantidade) {
        // The dictionary key comes from LevelManager.GetNomeDoNivel(), not from the nomeNivel
        // parameter. nomeNivel is used only for the Google log.
        Dictionary<string, object> eventData = new Dictionary<string, object> {
            { LevelManager.GetNomeDoNivel(), quantidade }
        };
        AnalyticsEvent.AchievementUnlocked("Estrelas", eventData);
        GoogleLogEvent("Estrelas", "Conquistou", nomeNivel, quantidade);
    }

    public static void PausouJogo() {
        AnalyticsEvent.Custom("Pausar Jogo");
        GoogleLogEvent("Pause Game", "Pausou");
    }

    public static void RetomouJogo() {
        AnalyticsEvent.Custom("Retomar Jogo");
        GoogleLogEvent("Pause Game", "Retomou");
    }

    public static void VerMaisJogos() {
        AnalyticsEvent.Custom("Ver Mais Jogos");
        GoogleLogEvent("Menu Principal", "Clicou", "Ver Mais Jogos");
    }

    public static void AvaliarJogo() {
        AnalyticsEvent.Custom("Avaliar Jogo");
        // This logs the same category, action and label as VerMaisJogos.
        GoogleLogEvent("Menu Principal", "Clicou", "Ver Mais Jogos");
    }

    public static void ToggleOpcaoEvent(string tela, string opcao, bool vl) {
        IDictionary<string, object> eventData = new Dictionary<string, object> {
            { "Tela", tela },
            { "Opcao", opcao },
            { "Valor", vl }
        };
        // For example, turning sound off on the options screen sends "Alterar Opções" with Tela
        // "Opções", Opcao "Som" and Valor false.
        AnalyticsEvent.Custom("Alterar Opções", eventData);
        GoogleLogEvent("Alterar Opções (" + tela + ")", opcao, vl.ToString());
    }

    public static void DesbloquearCenario(string nome, int custo) {
        IDictionary<string, object> eventData = new Dictionary<string, object> {
            { "Cenario", nome },
            { "Custo Em Moedas", custo }
        };
        // The menu sends this before it removes the coins, with the cost of that unlock. The first
        // unlock costs 1000 and each later one costs 250 more.
        AnalyticsEvent.Custom("Desbloquear Cenario", eventData);
        GoogleLogEvent("Desbloqueou Cenario", nome, "Custo", custo);
    }

    /**
     * Informa ao analytics quando o jogador ganhar alguma conquista.
     * */
    public static void DesbloqueouConquista(string id) {
        AnalyticsEvent.AchievementUnlocked(id);
        GoogleLogEvent("Achievements", "Desbloqueou", id);
    }
}
