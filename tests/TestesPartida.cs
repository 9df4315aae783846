/*
 * Plays rounds of a level through Tocar and checks the results. The areas covered are scoring and
 * the slot queue, the reaction timer, night lighting, items, pause, the end-of-round screen,
 * interstitial timing, coin doubling, sharing, leaderboards, and the FPS counter and screenshots.
 * Nivel loads a scene and sets probabilidadeItens to int.MaxValue. PegarItem lowers it to 1 and
 * keeps only one item type, so an item reaches the front. The private tempoDeReacao field is read
 * with Privado to follow the timer. Tocar(true) scores a point and advances the queue, while
 * Tocar(false) ends the round.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class TestesPartida : Base
{
	static HUDHelperGame Hud () { return HUDHelperGame.GetInstance (); }
	static PlayerStatusGame Jogador () { return Um<PlayerStatusGame> (); }

	[Fact]
	public void J11_AcertoPontuaEAFilaAndaEErroTerminaARodada ()
	{
		Nivel ();
		Assert.Contains ("analytics: level_start level_name=Porto", Linhas ());
		Assert.Equal (8, Fila ().Count);
		Slot primeiro = Frente ();
		Tocar (true);
		PlayerControls controles = Um<PlayerControls> ();
		// The barrier on the side of the served slot is sent the "Abrir" trigger.
		Assert.Equal ("Abrir", primeiro.GetDirecao () == Direcao.ESQUERDA ? controles.cancelaEsquerdaAnim.ultimoGatilho : controles.cancelaDireitaAnim.ultimoGatilho);
		Assert.True (controles.audioSrc.isPlaying);
		Assert.Contains ("text acertos: 1", Tela ());
		Assert.NotSame (primeiro, Frente ());
		// After the first correct tap, the reaction time reads 3.25 s, to two decimals.
		Assert.Equal (3.25f, (float)Privado (Um<GameManager> (), "tempoDeReacao"), 2);

		// A fila recicla: passadas cinco vagas, a mais antiga volta ao fim e a fila fica em quatro.
		for (int i = 0; i < 60 && (i < 6 || Jogador ().GetMoedas () == 0); i++) Tocar (true);
		Assert.Equal (4, Fila ().Count);
		Assert.Equal (8, Motor.Encontrar<Veiculo> ().Count (v => v.gameObject.activeSelf));
		// At that point, the queue holds 4 slots, 8 vehicles are active, and coins are between 5
		// and 19.
		Assert.InRange (Jogador ().GetMoedas (), 5, 19);

		Tocar (false);
		Assert.True (Hud ().grupoGameOver.activeSelf);
		Assert.Equal ("Wrong side", Hud ().textoResultados.text);
	}

	[Fact]
	public void RodadaAcabaQuandoOTempoEsvazia ()
	{
		Nivel ("Shopping");
		// Before the first tap, 5 s pass without the round ending.
		Esperar (5);
		Assert.False (Hud ().grupoGameOver.activeSelf);
		Tocar (true);
		Esperar (3.1f);
		Assert.False (Hud ().grupoGameOver.activeSelf);
		// After the tap, the round is still on at 3.1 s and ends with "Time over" by 3.4 s.
		Esperar (0.3f);
		Assert.Equal ("Time over", Hud ().textoResultados.text);
	}

	[Fact]
	public void TempoEsvaziaMaisRapidoACadaCemPontos ()
	{
		Nivel ();
		// Starting from 98, the first tap gives 99 points, where the timer drains at 1 per second.
		// The second tap gives 100 points, where it drains at 1.2.
		Jogador ().AddPonto (98);
		foreach (float taxa in new[] { 1f, 1.2f }) {
			Tocar (true);
			float antes = (float)Privado (Um<GameManager> (), "tempoDeReacao");
			Esperar (1);
			Assert.Equal (taxa, antes - (float)Privado (Um<GameManager> (), "tempoDeReacao"), 2);
		}
	}

	[Fact]
	public void J12_NoiteAcendeLuzesEProjetoresPiscam ()
	{
		Cena ("BaseMilitar");
		LevelManager lm = Um<LevelManager> ();
		// A value of 1 here makes night come up. Porto below uses 1000 and gets day.
		lm.probablidadeNoite = 1;
		Esperar (0.1f);
		Assert.True (LevelManager.EstaNoite ());
		Assert.Equal (LightShadows.None, lm.luzPrincipal.shadows);
		Assert.Equal (lm.corDaLuzNoite.b, lm.luzPrincipal.color.b);
		Assert.Contains ("light Light intensity 0.30", Tela ());
		Assert.All (lm.listaDeObjetosNoturnos, o => Assert.True (o.activeSelf));
		Assert.All (lm.animacoesObjsNoturnos, a => Assert.True (a.enabled));
		Assert.All (Motor.Encontrar<VeiculoSimples> (), v => Assert.True (v.farois.activeSelf));
		PiscaProjector pisca = Um<PiscaProjector> ();
		bool a = pisca.projectorA.activeSelf;
		Assert.NotEqual (a, pisca.projectorC.activeSelf);
		// Projectors A and C are in opposite states, and A changes state within two 60 fps frames.
		Esperar (2f / 60);
		Assert.NotEqual (a, pisca.projectorA.activeSelf);

		Cena ("Porto");
		Um<LevelManager> ().probablidadeNoite = 1000;
		Esperar (0.1f);
		Assert.False (LevelManager.EstaNoite ());
		Assert.All (Um<LevelManager> ().listaDeObjetosNoturnos, o => Assert.False (o.activeSelf));
		Assert.All (Motor.Encontrar<VeiculoVariavelHelper> (), v => Assert.False (v.farois.activeSelf));
	}

	/// <summary>Joga com so um tipo de item ate pegar o primeiro.</summary>
	static void PegarItem (TipoItem tipo, bool comAura = true)
	{
		Nivel ();
		GameManager gm = Um<GameManager> ();
		// Only items of the requested type stay in the pool.
		gm.itens = gm.itens.Where (i => i.tipoDoItem == tipo).ToArray ();
		if (!comAura) gm.itens [0].auraMesh = null;
		gm.probabilidadeItens = 1;
		Jogador ().AddPonto (11);
		while (!(Frente () is Item)) Tocar (true);
		Assert.Contains ("item " + tipo + " ", Tela ());
		// This tap serves the item slot, which collects the item.
		Tocar (true);
	}

	[Fact]
	public void J13_ItensCongelamAutomatizamEnchemEDaoRevive ()
	{
		PegarItem (TipoItem.CONGELAR);
		Assert.Contains ("image barraDeTempoCongelada fill", Tela ());
		float tempo = (float)Privado (Um<GameManager> (), "tempoDeReacao");
		Esperar (4.9f);
		// While frozen, the timer stays put for 4.9 s, and the normal bar returns by 5.1 s.
		Assert.Equal (tempo, (float)Privado (Um<GameManager> (), "tempoDeReacao"));
		Esperar (0.2f);
		Assert.True (Hud ().barraDeTempo.gameObject.activeInHierarchy);

		PegarItem (TipoItem.ACELERAR);
		int pontos = Jogador ().GetPontuacao ();
		Assert.False (Hud ().grupoControles.activeSelf);
		Esperar (1);
		// Acceleration hides the controls and adds 5 points in the first second. The controls come
		// back by 5.5 s.
		Assert.Equal (pontos + 5, Jogador ().GetPontuacao ());
		Esperar (4.5f);
		Assert.True (Hud ().grupoControles.activeSelf);

		PegarItem (TipoItem.INC_TEMPO);
		Assert.Equal (Um<GameManager> ().maxTempoDeReacao, (float)Privado (Um<GameManager> (), "tempoDeReacao"));

		// Um item sem aura tambem e pego: troca a textura e da o revive.
		PegarItem (TipoItem.REVIVE, false);
		Assert.Same (Um<Item> ().texturaItemDesativado, Um<Item> ().meshItem.material.mainTexture);
		// Losing with the revive item in hand saves one revive.
		Tocar (false);
		Assert.Equal (1, Salvo ().revives);
	}

	[Fact]
	public void J14_PausaEOpcoesNaPausa ()
	{
		Nivel ();
		// Before the first tap, Escape does not pause.
		Cmd ("key Escape");
		Assert.False (GameManager.JogoEmPausa ());
		Tocar (true);
		Cmd ("key Escape");
		Assert.True (GameManager.JogoEmPausa ());
		Assert.Equal (0, Time.timeScale);
		Assert.True (Hud ().grupoJogoEmPausa.activeSelf && Hud ().lbRetomar.gameObject.activeInHierarchy);
		// While paused, the timer does not end the round.
		Esperar (5);
		Assert.False (Hud ().grupoGameOver.activeSelf);
		Cmd ("tap HUDHelperGame.toggleAudio");
		Cmd ("tap HUDHelperGame.toggleVibrate");
		Assert.Contains ("image lbVibrateOff fill 1.00\n  button toggleAudio\n  image lbAudioOff", Tela ());
		Cmd ("key Pause");
		// Resuming sets the time scale back to 1 and saves the toggled audio and vibration
		// options.
		Assert.Equal (1, Time.timeScale);
		Assert.False (Hud ().grupoJogoEmPausa.activeSelf);
		Assert.False (Salvo ().opcoes.audioOn);
		Assert.False (Salvo ().opcoes.vibrateOn);

		Cmd ("call GameManager.OnApplicationPause true");
		Assert.True (GameManager.JogoEmPausa ());
		Cmd ("tap HUDHelperGame.menuDoEmPausa");
		Esperar (0.1f);
		Assert.Equal ("Menu", SceneManager.GetActiveScene ().name);
		// Going to the menu from pause also sets the time scale back to 1.
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void J15_FimDaRodadaMostraESalvaOProgresso ()
	{
		PlayerInfo.GetInstance ().AtualizarPlacaresDoNivel ("Porto", 50);
		PlayerInfo.GetInstance ().GetNiveisDesbloqueados () [0].estrelas = 1;
		Nivel ();
		// The previous record is 50 with 1 star. With 249 points plus one correct tap, the round
		// ends at 250, a new best worth 2 stars.
		Jogador ().AddPonto (249);
		Jogador ().AddMoedas (20, false);
		Tocar (true);
		Tocar (false);
		Assert.Equal ("250", Hud ().pontosFinal.text);
		Assert.Equal ("New best!!!", Hud ().recordeFinal.text);
		Assert.Equal (Color.yellow.b, Hud ().recordeFinal.color.b);
		Assert.Equal ("20", Hud ().moedasFinal.text);
		// The result text is hidden when there is a new record.
		Assert.False (Hud ().textoResultados.gameObject.activeSelf);
		Esperar (1);
		// Duas estrelas, uma ja ganha antes: so a nova aparece.
		Assert.Equal (new[] { true, false, false, false, false }, Hud ().estrelasIco.Select (e => e.gameObject.activeSelf));
		Assert.Contains ("image estrelasIco0 fill 1.00", Tela ());

		PlayerInfo salvo = Salvo ();
		Assert.Equal ((250, 2, 20), (salvo.niveisDesbloqueados [0].recorde, salvo.niveisDesbloqueados [0].estrelas, salvo.moedas));
		Assert.Contains ("analytics: level_complete level_name=Porto", Linhas ());
	}

	[Fact]
	public void EstrelasSaoUmaPorCemPontosAteCinco ()
	{
		Nivel ();
		Jogador ().AddPonto (729);
		Tocar (false);
		// 729 points would give 7 stars at one per hundred, but the count is capped at 5.
		Assert.Equal (5, Salvo ().niveisDesbloqueados [0].estrelas);
		Nivel ();
		Jogador ().AddPonto (99);
		Tocar (false);
		// A weaker round of 100 points does not lower the stored 5 stars. With no new record, the
		// "Wrong side" result shows.
		Assert.Equal (5, Salvo ().niveisDesbloqueados [0].estrelas);
		Assert.Equal ("Wrong side", Hud ().textoResultados.text);
		Assert.True (Hud ().textoResultados.gameObject.activeSelf);
	}

	static void Terminar (string botao)
	{
		Tocar (true);
		Tocar (false);
		Cmd ("tap HUDHelperGame." + botao);
		Esperar (0.6f);
	}

	[Fact]
	public void J16_DeNovoOuMenuComIntersticialACada40s ()
	{
		Cena ("Splash");
		// The splash runs to its end, so an interstitial is loaded and its 40 s clock is running.
		Esperar (3.1f);
		Nivel ();
		Terminar ("jogarDeNovo");
		// After the first round, the interstitial shows, and play again reloads Porto.
		Assert.Single (Regex.Matches (Linhas (), "interstitial .* shown"));
		Assert.Equal (2, Regex.Matches (Linhas (), "scene: Porto").Count);
		Nivel ();
		Terminar ("menu");
		Assert.Equal ("Menu", SceneManager.GetActiveScene ().name);
		// A second round right after shows no ad, because 40 s have not passed.
		Assert.Single (Regex.Matches (Linhas (), "interstitial .* shown"));

		Esperar (41);
		Nivel ();
		Terminar ("menu");
		// After 41 s, the next round shows the second ad.
		Assert.Equal (2, Regex.Matches (Linhas (), "interstitial .* shown").Count);

		Esperar (41);
		InterstitialAdHelper.RemoverAds ();
		Nivel ();
		Terminar ("jogarDeNovo");
		// Once ads are removed, the 40 s wait no longer brings an ad.
		Assert.Equal (2, Regex.Matches (Linhas (), "interstitial .* shown").Count);
		Assert.Equal ("Porto", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void J17_DobrarAsMoedasDaRodadaUmaVez ()
	{
		Nivel ();
		Jogador ().AddMoedas (20, false);
		Tocar (false);
		Advertisement.resultado = ShowResult.Skipped;
		Cmd ("tap HUDHelperGame.btAssistirVideo");
		Esperar (0.1f);
		// A skipped video gives no bonus and logs ad_skip.
		Assert.Equal (20, Salvo ().moedas);
		Assert.Contains ("analytics: ad_skip", Linhas ());
		Advertisement.resultado = ShowResult.Finished;
		Cmd ("tap HUDHelperGame.btAssistirVideo");
		Esperar (0.1f);
		// A finished video doubles the round's 20 coins to 40. The button then hides, and calling
		// again adds nothing.
		Assert.Equal (40, Salvo ().moedas);
		Assert.Equal ("Bonus +20", Hud ().moedasBonus.text);
		Assert.DoesNotContain ("btAssistirVideo", Tela ());
		Cmd ("call GameManager.AssistirVideo");
		Esperar (0.1f);
		Assert.Equal (40, Salvo ().moedas);

		Nivel ();
		Jogador ().AddMoedas (14, false);
		Tocar (false);
		// A round with 14 coins offers no bonus at all.
		Assert.Contains ("text textoSemBonus: No bonus available", Tela ());
		Assert.DoesNotContain ("btAssistirVideo", Tela ());
	}

	[Fact]
	public void J18_CompartilharNoTwitterNoIdiomaDoJogador ()
	{
		PlayerInfo.GetInstance ().SetIdioma (SystemLanguage.Portuguese);
		Nivel ();
		Tocar (true);
		Tocar (false);
		Cmd ("tap HUDHelperGame.btTwitter");
		// The tweet text is in the player's language, with the round's single point.
		Assert.Contains ("url: https://twitter.com/intent/tweet?text=Eu%20acabei%20de%20fazer%201%20pontos%20jogando%20%23", Linhas ());
		Assert.Contains ("analytics: social_share", Linhas ());
	}

	[Fact]
	public void J19_PlacarEConquistasSoConectado ()
	{
		Nivel ();
		Tocar (false);
		// While not logged in, the end screen has no leaderboard button.
		Assert.DoesNotContain ("btPlacares", Tela ());

		SocialHelper.Logar ();
		Esperar (2.6f);
		Nivel ("Shopping");
		Tocar (false);
		Cmd ("tap HUDHelperGame.btPlacares");
		// The leaderboard shown is the one for the current level.
		Assert.Contains ("social: leaderboard " + GPGSIds.leaderboard_mall_highscore + " shown", Linhas ());
		Cmd ("tap HUDHelperGame.btConquistas");
		Assert.Contains ("social: achievements screen shown", Linhas ());
	}

	[Fact]
	public void J20_FpsECapturaDeTela ()
	{
		Nivel ();
		Esperar (1);
		// After one second, the counter reads about 60 fps.
		Assert.InRange (int.Parse (Um<MostrarFPS> ().textoLab.text), 59, 61);
		Cmd ("key H");
		string arquivo = Regex.Match (Linhas (), "screenshot: (.*)").Groups [1].Value.Trim ();
		Assert.EndsWith (".png", arquivo);
		Assert.True (File.Exists (arquivo));
		// The H key saves a .png whose path is printed. The test deletes the file after the check.
		File.Delete (arquivo);
	}
}
