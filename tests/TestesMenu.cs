/*
 * Drives the menu scenes through console commands and checks what Tela shows, what Linhas printed
 * and what Salvo reads back from PlayerPrefs. The tests cover the splash loading, level browsing
 * and unlocking, the coin store, ad removal, the daily gift, options, the Google Games invite, and
 * the external links. Most tests start with Menu, which sets the Social pref to 0 (so the invite
 * is skipped), saves the given coins and waits for the scene. UnityPurchasing.AprovarProximaCompra
 * must come before a purchase tap for that purchase to succeed.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class TestesMenu : Base
{
	[Fact]
	public void J1_SplashPreparaTudoEAbreOMenu ()
	{
		// The Social pref set to 1 makes the splash log in. Sombras set to 1 turns on hard
		// shadows.
		PlayerPrefs.SetInt ("Social", 1);
		PlayerPrefs.SetInt ("Sombras", 1);
		Cena ("Splash");
		Esperar (1.5f);
		// Halfway through loading, the progress bar sits near 0.5. By then the interstitial is
		// already loaded and login has finished.
		Assert.InRange (Um<Splash> ().barra.fillAmount, 0.45f, 0.55f);
		Assert.True (InterstitialAdHelper.GetInstance ().GetAnuncio ().IsLoaded ());
		Assert.True (Social.localUser.authenticated);
		Assert.Equal (ShadowQuality.HardOnly, QualitySettings.shadows);
		Assert.Contains ("push: set up", Linhas ());
		// The 1.5 s and 1.6 s waits add up to 3.1 s, past the splash's end, so the menu is active.
		Esperar (1.6f);
		Assert.Equal ("Menu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void SplashDuraCincoSegundosAbaixoDoSdk21 ()
	{
		// Simulates Android API 19. Below 21, the splash still shows at 4 s and the menu arrives
		// by 5.1 s.
		Environment.SetEnvironmentVariable ("ANDROID_SDK_INT", "19");
		Cena ("Splash");
		Esperar (4);
		Assert.Equal ("Splash", SceneManager.GetActiveScene ().name);
		Esperar (1.1f);
		Assert.Equal ("Menu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void J2_NavegarMostraRecordeEEstrelasOuODesbloqueio ()
	{
		PlayerInfo.GetInstance ().AtualizarPlacaresDoNivel ("Porto", 230);
		PlayerInfo.GetInstance ().GetNiveisDesbloqueados () [0].estrelas = 2;
		Menu (1000);
		HUDHelperMenu hud = Um<HUDHelperMenu> ();
		Assert.Contains ("text recordeNivel: 230", Tela ());
		// A record of 230 with 2 stars earned shows two filled sprites and three empty ones out of
		// five.
		Assert.Equal ("estrelaSprt estrelaSprt estrelaVaziaSprt estrelaVaziaSprt estrelaVaziaSprt", string.Join (" ", hud.estrelasIcos.Select (e => e.sprite.name)));

		// Moves to Shopping, which is still locked. The unlock button replaces the record and the
		// play button, the stars hide, and the background switches to texture index 1.
		Cmd ("tap HUDHelperMenu.btDireita");
		string tela = Tela ();
		Assert.Contains ("button desbloquear\n", tela);
		Assert.DoesNotContain ("recordeNivel", tela);
		Assert.DoesNotContain ("selecionarNivel", tela);
		Assert.All (hud.estrelasIcos, e => Assert.False (e.gameObject.activeSelf));
		Assert.Same (hud.fundosSelecao [1], hud.fundo.material.mainTexture);
		Esperar (1);
		// The camera slides to the second level's spot at x≈10 within one second.
		Assert.InRange (Camera.main.transform.position.x, 9.9f, 10.1f);

		Cmd ("tap HUDHelperMenu.btDireita");
		// A second move reaches the last of the three levels, so the right arrow is disabled.
		Assert.Contains ("button btDireita (disabled)", Tela ());
	}

	[Fact]
	public void J3_IniciarUmNivelDesbloqueado ()
	{
		Menu ();
		Cmd ("tap HUDHelperMenu.selecionarNivel");
		Esperar (0.6f);
		// The fade is full at 0.6 s, but the scene is still Menu. Porto loads by 1.1 s.
		Assert.True (Um<HUDHelperMenu> ().fade.fillAmount >= 1);
		Assert.Equal ("Menu", SceneManager.GetActiveScene ().name);
		Esperar (0.5f);
		Assert.Equal ("Porto", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void J4_DesbloquearComMoedasEOCustoSobe ()
	{
		Menu (1300);
		Cmd ("tap HUDHelperMenu.btDireita");
		Cmd ("tap HUDHelperMenu.desbloquear");
		// Unlocking Shopping took 1000 of the 1300 coins, leaving 300. The next level's price
		// shown is 1250.
		Assert.Contains ("text moedas: 300", Tela ());
		Assert.Contains ("button selecionarNivel", Tela ());
		Assert.Contains ("text textoBtDesbloquear: 1250", Tela ());
		Assert.Equal (300, Salvo ().moedas);
		Assert.Equal (new[] { "Porto", "Shopping" }, Salvo ().niveisDesbloqueados.Select (n => n.nome));

		// 300 moedas nao pagam 1250: o botao fica desabilitado e o desbloqueio nao acontece.
		Cmd ("tap HUDHelperMenu.btDireita");
		Assert.Contains ("button desbloquear (disabled)", Tela ());
		// Calling the handler directly, past the disabled button, still unlocks nothing and spends
		// nothing.
		Cmd ("call MainMenuManager.DesbloquearNivelGUI");
		Assert.Equal (300, Salvo ().moedas);
		Assert.Equal (2, Salvo ().niveisDesbloqueados.Count);
	}

	[Fact]
	public void J5_LojaDeMoedasSoEntregaOQueFoiPago ()
	{
		Menu ();
		Cmd ("call MainMenuManager.AbrirLojaGUI");
		LojaManager loja = Um<LojaManager> ();
		// Six coin packages are listed in order. Their price texts stay empty.
		Assert.Equal ("Pacote_01_mds100 Pacote_02_mds200 Pacote_03_mds500 Pacote_04_mds1000 Pacote_05_mds2000 Pacote_06_mds5000",
			string.Join (" ", loja.expositores.Select (e => e.textoNomeProduto.text)));
		Assert.All (loja.expositores, e => Assert.Equal ("", e.textoPrecoProduto.text));

		Cmd ("tap ExpositorLoja[1].botaoComprar");
		// With no approval armed, the purchase is declined, and no coins are saved.
		Assert.Contains ("purchase: Pacote_02_mds200 asked, PaymentDeclined", Linhas ());
		Assert.False (PlayerPrefs.HasKey ("PlayerInfo") && Salvo ().moedas > 0);

		UnityPurchasing.AprovarProximaCompra ();
		Cmd ("tap ExpositorLoja[1].botaoComprar");
		Assert.Equal (200, Salvo ().moedas);
		Esperar (1.5f);
		// The store's coin label catches up with the saved 200 within 1.5 s.
		Assert.Equal ("200", loja.moedasHUDLoja.text);

		Cmd ("key Escape");
		Assert.False (loja.lojaUI.activeSelf);
		Assert.True (Um<HUDHelperMenu> ().grupoSelecao.activeSelf);
	}

	[Fact]
	public void J6_RemoverAnunciosPelasOpcoes ()
	{
		// Opens the splash first so that the interstitial helper has loaded an ad before the menu.
		Cena ("Splash");
		Menu ();
		Cmd ("call MainMenuManager.AbrirMenuOpcoes");
		Cmd ("tap HUDHelperMenu.btRemoverAds");
		LojaManager loja = Um<LojaManager> ();
		Assert.True (loja.grupoRemoverAds.activeInHierarchy);
		Assert.Equal ("Remover Ads", loja.lbRemoverAds.text);

		Cmd ("call LojaManager.ResgatarCompras");
		Assert.Contains ("purchase: restore asked", Linhas ());
		// A restore request alone leaves the remove-ads offer visible.
		Assert.True (loja.grupoRemoverAds.activeInHierarchy);

		Cmd ("call LojaManager.RemoverAds");
		// The first attempt is declined because no approval is armed. Only the approved second
		// attempt removes the ads.
		Assert.False (InterstitialAdHelper.RemoveuAds ());
		UnityPurchasing.AprovarProximaCompra ();
		Cmd ("call LojaManager.RemoverAds");
		Assert.True (InterstitialAdHelper.RemoveuAds ());
		Assert.Equal ("Automatic ads removed", loja.msgErro.text);

		// Para sempre: um novo inicio do jogo nem pede anuncio.
		typeof (InterstitialAdHelper).GetField ("removeuAds", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue (null, false);
		// With the static flag cleared, only state saved earlier can explain why the new splash
		// requests no ad.
		Cena ("Splash");
		Esperar (0.1f);
		Assert.Null (InterstitialAdHelper.GetInstance ().GetAnuncio ());
	}

	[Fact]
	public void J7_PresenteDoDiaDobradoUmaVezSo ()
	{
		// An old last-played date makes the menu offer the gift.
		PlayerInfo.GetInstance ().SetUltimoDiaJogado ("01-01-2000");
		Menu ();
		Assert.Contains ("button botaoPresente", Tela ());
		Cmd ("tap HUDHelperMenu.botaoPresente");
		int presente = int.Parse (Um<HUDHelperMenu> ().quantidadePresente.text);
		// The gift is one of 25, 50 or 75 coins. It is saved at once, along with today's date in
		// dd-MM-yyyy.
		Assert.Contains (presente, new[] { 25, 50, 75 });
		Assert.Equal (presente, Salvo ().moedas);
		Assert.Equal (DateTime.Now.ToString ("dd-MM-yyyy"), Salvo ().ultimoDiaJogado);

		Cmd ("tap HUDHelperMenu.botaoDobrarPresente");
		Esperar (0.1f);
		// Doubling adds the same amount again. A second video call afterwards adds nothing.
		Assert.Equal (2 * presente, Salvo ().moedas);
		Assert.Contains ("text msgBonus", Tela ());
		Cmd ("call MainMenuManager.AssistirVideo");
		Esperar (0.1f);
		Assert.Equal (2 * presente, Salvo ().moedas);
	}

	[Fact]
	public void PresenteNaoVemNoPrimeiroDiaNemNoMesmoDia ()
	{
		Menu ();
		// On the first day, no gift is offered, but the date is still recorded as today.
		Assert.DoesNotContain ("botaoPresente", Tela ());
		Assert.Equal (DateTime.Now.ToString ("dd-MM-yyyy"), PlayerInfo.GetInstance ().GetUltimoDiaJogado ());
		PlayerInfo.GetInstance ().Salvar ();
		// Clears the once-per-run date check so the second Menu compares dates again. The date is
		// the same, so there is still no gift.
		typeof (MainMenuManager).GetField ("jaVerificouData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue (null, false);
		Menu ();
		Assert.DoesNotContain ("botaoPresente", Tela ());
	}

	[Fact]
	public void J8_OpcoesSaoSalvasAoFechar ()
	{
		Menu ();
		Cmd ("call MainMenuManager.AbrirMenuOpcoes");
		Cmd ("tap HUDHelperMenu.checkboxSom");
		Cmd ("tap HUDHelperMenu.checkboxVibrar");
		Cmd ("tap HUDHelperMenu.checkboxModoEconomico");
		Cmd ("tap HUDHelperMenu.checkboxSombras");
		// The economy mode caps the frame rate at 30. The sound toggle sets the listener volume to
		// 0.
		Assert.Equal (30, Application.targetFrameRate);
		Assert.Equal (ShadowQuality.HardOnly, QualitySettings.shadows);
		Assert.Equal (0, AudioListener.volume);
		// Language index 1 switches the texts to Portuguese right away.
		Cmd ("call MainMenuManager.AlternarIdioma 1");
		Assert.Contains ("text cabecalho: Configurações", Tela ());
		Assert.Contains ("text idiomaEscolhido: Português", Tela ());
		Cmd ("tap HUDHelperMenu.btSobre");
		// The first Escape closes only the about screen, and the second closes the options. The
		// options are saved when they close.
		Cmd ("key Escape");
		Assert.True (Um<HUDHelperMenu> ().menuOpcoes.activeSelf);
		Assert.False (Um<HUDHelperMenu> ().telaSobre.activeSelf);
		Cmd ("key Escape");
		Assert.False (Um<HUDHelperMenu> ().menuOpcoes.activeSelf);

		PlayerOptions o = Salvo ().opcoes;
		Assert.Equal ((false, false, true, SystemLanguage.Portuguese), (o.audioOn, o.vibrateOn, o.modoEconomico, o.idioma));
		Assert.Equal (1, PlayerPrefs.GetInt ("Sombras"));

		// O idioma chega aos textos do jogo.
		Nivel ();
		// The chosen language also reaches the in-game texts after a scene load.
		Assert.Equal ("Jogo em pausa", Um<HUDHelperGame> ().textoPausa.text);
	}

	[Fact]
	public void J9_ConviteEConexaoAoGoogleGames ()
	{
		Cena ("Menu");
		Esperar (0.5f);
		Assert.Contains ("text msgSocial: " + Textos.GetInstance ().msgSocial, Tela ());
		// Closing the invite keeps it from showing on the next menu load.
		Cmd ("call MainMenuManager.FecharMsgSocial");
		Cena ("Menu");
		Esperar (0.5f);
		Assert.DoesNotContain ("msgSocial", Tela ());

		Cmd ("call MainMenuManager.AbrirMenuOpcoes");
		Cmd ("tap HUDHelperMenu.checkboxSocial");
		// The connect messages change about once a second: connecting, then connected, then
		// syncing, then gone after about 3 s.
		Assert.Contains ("text msgConectandoSocial: Connecting to Google Games", Tela ());
		Esperar (1);
		Assert.Contains ("text msgConectandoSocial: Connected", Tela ());
		Esperar (1);
		Assert.Contains ("text msgConectandoSocial: synching data...", Tela ());
		Esperar (1);
		Assert.DoesNotContain ("msgConectandoSocial", Tela ());
		Assert.True (Social.localUser.authenticated);
		Assert.Equal (1, PlayerPrefs.GetInt ("Social"));

		// Unchecking logs out and stores 0 in the Social pref.
		Cmd ("tap HUDHelperMenu.checkboxSocial");
		Assert.False (Social.localUser.authenticated);
		Assert.Equal (0, PlayerPrefs.GetInt ("Social"));
	}

	[Fact]
	public void J10_MaisJogosEAvaliar ()
	{
		Menu ();
		Cmd ("call MainMenuManager.VerMaisJogos");
		Assert.Contains ("url: market://search?q=pub:", Linhas ());
		Cmd ("tap HUDHelperMenu.btAvaliarJogo");
		Assert.Contains ("url: market://details?id=", Linhas ());
		Cena ("Menu");
		Esperar (0.1f);
		// Once the player has gone to the rating page, the rate button no longer shows on the
		// menu.
		Assert.DoesNotContain ("btAvaliarJogo", Tela ());
	}
}
