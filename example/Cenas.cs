// The scenes of the game, built in code in place of the engine's scene files: each builder makes the
// objects that its scene holds, with every reference that the scripts use filled (blank placeholders for
// art and sound). Tests build their scenes with the same builders.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// NIVEIS is read in three places that must agree: the scene names registered in Registrar, the
/// menu models built in Menu (modelos[i] belongs to NIVEIS[i]) and menu.nomesNiveis; the same
/// strings are the level names used by ConquistasManager and PlacaresManager.
/// </summary>
public static class Cenas
{
	/// <summary>
	/// Renaming an entry renames its scene, and Nivel only gives "Porto" the vehicle with variants.
	/// </summary>
	public static readonly string[] NIVEIS = { "Porto", "Shopping", "BaseMilitar" };

	/// <summary>Registra as cenas e o recurso Misc/UIAudioHelper no motor.</summary>
	public static void Registrar ()
	{
		Motor.RegistrarCena ("Splash", Splash);
		Motor.RegistrarCena ("Menu", Menu);
		foreach (string nivel in NIVEIS) {
			// Each lambda captures its own string, so each registered scene builds the level that
			// carries its own name.
			string n = nivel;
			Motor.RegistrarCena (n, () => Nivel (n));
		}
		// The UIAudioHelper prefab is built once, at registration, and is found later only through
		// the resource path "Misc/UIAudioHelper".
		GameObject audio = Motor.NovoPrefab ("UIAudioHelper");
		Preencher (audio.AddComponent<UIAudioHelper> ());
		Motor.RegistrarRecurso ("Misc/UIAudioHelper", audio);
	}

	static void Splash ()
	{
		Camera ();
		Splash s = Novo ("Splash").AddComponent<Splash> ();
		Preencher (s);
		// Preencher leaves array fields null, so every array a script reads is assigned by hand,
		// here after filling and elsewhere before.
		s.telasSplash = new Sprite[] { new Sprite { name = "splash1" }, new Sprite { name = "splash2" } };
		Novo ("InterstitialAdHelper").AddComponent<InterstitialAdHelper> ();
	}

	static void Menu ()
	{
		Camera cam = Camera ();
		cam.transform.position = new Vector3 (0, 3, -10);
		GameObject[] modelos = new GameObject[NIVEIS.Length];
		for (int i = 0; i < modelos.Length; i++) {
			modelos [i] = Novo ("modelo " + NIVEIS [i]);
			// The models stand 10 units apart on x, so model i sits at x = 10 * i (Porto 0,
			// Shopping 10, BaseMilitar 20).
			modelos [i].transform.position = new Vector3 (i * 10, 0, 0);
		}

		HUDHelperMenu hud = Novo ("HUDHelperMenu").AddComponent<HUDHelperMenu> ();
		// The options object is created as the HUD's child "menuOpcoes" and stored in
		// hud.menuOpcoes before Preencher (hud) runs, so Preencher sees the field set and makes no
		// second object of that name.
		TextosMenuOpcoes textos = Filho (hud.transform, "menuOpcoes").AddComponent<TextosMenuOpcoes> ();
		// Preencher never fills strings, so without this line codigoVersao stays null.
		textos.codigoVersao = "1.0";
		hud.menuOpcoes = textos.gameObject;
		Preencher (textos);
		hud.estrelasIcos = Varios<Image> (hud.transform, "estrelasIcos", 5);
		hud.fundosSelecao = new Texture2D[] { new Texture2D (), new Texture2D (), new Texture2D () };
		// Preencher must run before any Dentro or Inativos on the same component, since those read
		// fields by name and a null field throws.
		Preencher (hud);
		// Reparenting under a group means that hiding the group hides every listed child too,
		// which is what the host's tap and show commands test with activeInHierarchy.
		Dentro (hud, "grupoSelecao", "selecionarNivel", "desbloquear", "textoBtDesbloquear", "recordeNivel", "btEsquerda", "btDireita");
		foreach (Image e in hud.estrelasIcos) e.transform.parent = hud.grupoSelecao.transform;
		Dentro (hud, "menuOpcoes", "checkboxSom", "checkboxVibrar", "checkboxModoEconomico", "checkboxSocial", "checkboxSombras", "btSobre", "telaSobre", "btRemoverAds");
		Dentro (hud, "janelaPresente", "quantidadePresente", "botaoDobrarPresente", "msgDobrarPresente", "msgBonus");
		Dentro (hud, "msgSocialPanel", "lbTituloPlatSocial", "msgSocial");
		Dentro (hud, "conectandoSocialPanel", "msgConectandoSocial");
		// These start hidden, as they would in a saved scene; menuOpcoes is off, so the checkboxes
		// moved into it at the line before are off screen until the menu opens.
		Inativos (hud, "menuOpcoes", "janelaPresente", "msgSocialPanel", "conectandoSocialPanel", "telaSobre", "msgBonus", "botaoPresente");

		LojaManager loja = Novo ("LojaManager").AddComponent<LojaManager> ();
		loja.lojaUI = Filho (loja.transform, "lojaUI");
		// hud.moedas was created by Preencher (hud), so the shop and the menu HUD share one coin
		// object instead of the shop getting its own child.
		loja.mHUDmoedas = hud.moedas;
		Preencher (loja);
		// The six expositors go under loja.grupoExpositores, which exists only after Preencher
		// (loja), so they are built after it and filled one by one.
		loja.expositores = new ExpositorLoja[6];
		for (int i = 0; i < loja.expositores.Length; i++) {
			loja.expositores [i] = Filho (loja.grupoExpositores.transform, "expositor" + i).AddComponent<ExpositorLoja> ();
			Preencher (loja.expositores [i]);
		}
		// Moving grupoExpositores under lojaUI carries the six expositors along, so hiding lojaUI
		// at the end hides the whole shop.
		Dentro (loja, "lojaUI", "moedasHUDLoja", "grupoExpositores", "msgErro", "hud", "grupoRemoverAds");
		Dentro (loja, "grupoRemoverAds", "lbRemoverAds", "descRemoverAds", "precoRemoverAds", "lbBtResgatarAds", "btResgatarAds");
		Inativos (loja, "lojaUI");

		MainMenuManager menu = Novo ("MainMenuManager").AddComponent<MainMenuManager> ();
		menu.inimigosRef = modelos;
		menu.mCamera = cam;
		menu.nomesNiveis = NIVEIS;
		menu.hud = hud;
		menu.lojaManager = loja;
		menu.idiomasDisponiveis = new string[] { "English", "Português" };
		menu.textosMenuOpcoes = textos;
		Preencher (menu);

		// Os botoes ligados na cena, como no editor.
		hud.selecionarNivel.onClick.AddListener (menu.ConfirmarSelecaoGUI);
		hud.desbloquear.onClick.AddListener (menu.DesbloquearNivelGUI);
		hud.abrirLoja.onClick.AddListener (menu.AbrirLojaGUI);
		// The arrows pass -1 and +1, the step by which TrocarSelecaoGUI moves the selection.
		hud.btEsquerda.onClick.AddListener (() => menu.TrocarSelecaoGUI (-1));
		hud.btDireita.onClick.AddListener (() => menu.TrocarSelecaoGUI (1));
		hud.botaoPresente.onClick.AddListener (menu.AbrirJanelaDePresente);
		hud.botaoDobrarPresente.onClick.AddListener (menu.AssistirVideo);
		hud.btAvaliarJogo.onClick.AddListener (menu.AvaliarJogo);
		hud.btSobre.onClick.AddListener (menu.AbrirTelaSobre);
		hud.btRemoverAds.onClick.AddListener (menu.AbrirTelaRemoverAds);
		loja.btResgatarAds.onClick.AddListener (loja.ResgatarCompras);
	}

	static void Nivel (string nome)
	{
		Camera cam = Camera ();
		Light luz = Novo ("Light").AddComponent<Light> ();

		// The lighting fields hold the colours and the intensity used for night rounds.
		LevelManager lm = Novo ("LevelManager").AddComponent<LevelManager> ();
		lm.nomeDoNivel = nome;
		lm.temNoturno = true;
		lm.mCamera = cam;
		lm.luzPrincipal = luz;
		lm.corDaLuzNoite = new Color (0.2f, 0.2f, 0.5f);
		lm.intensidadeDaLuz = 0.3f;
		lm.corAmbienteNoite = new Color (0.1f, 0.1f, 0.2f);
		GameObject postes = Filho (lm.transform, "postes");
		PiscaProjector pisca = Filho (lm.transform, "projetores").AddComponent<PiscaProjector> ();
		Preencher (pisca);
		// The night-only objects and their animations start off; the LevelManager is the one that
		// turns them on.
		lm.listaDeObjetosNoturnos = new GameObject[] { postes, pisca.gameObject };
		lm.animacoesObjsNoturnos = Varios<Animation> (lm.transform, "animacaoNoturna", 2);
		lm.objetosQueVariam = new GameObject[] { Filho (lm.transform, "caixas"), Filho (lm.transform, "guindaste") };
		foreach (GameObject o in lm.listaDeObjetosNoturnos) o.SetActive (false);
		foreach (Animation a in lm.animacoesObjsNoturnos) a.enabled = false;
		// Only Porto gets the vehicle with variants; every other level gets the simple one.
		lm.prefabDoVeiculo = nome == "Porto" ? VeiculoVariavel () : VeiculoSimples ();

		GameObject jogador = Novo ("Jogador");
		PlayerControls controles = jogador.AddComponent<PlayerControls> ();
		Preencher (controles);
		jogador.AddComponent<PlayerStatusGame> ();

		GameManager gm = Novo ("GameManager").AddComponent<GameManager> ();
		gm.jogador = jogador;
		gm.qtdVeiculos = 8;
		gm.tempoInicialDeReacao = 3;
		gm.espacamentoVeiculos = 3;
		// One prefab per item type, named from the enum, e.g. "Item CONGELAR".
		gm.itens = new Item[] { Item (TipoItem.CONGELAR), Item (TipoItem.ACELERAR), Item (TipoItem.INC_TEMPO), Item (TipoItem.REVIVE) };
		// The HUD is handed over as a prefab rather than placed in the scene.
		gm.prefabHUD = HUD ();
		Preencher (gm);

		MostrarFPS fps = Novo ("MostrarFPS").AddComponent<MostrarFPS> ();
		Preencher (fps);
		Novo ("HighresScreenshot").AddComponent<HighresScreenshot> ();
	}

	/// <summary>
	/// Two variants, each with two meshes and two active materials; farois and posicaoMoeda exist
	/// only after Preencher (h), so they are set afterwards, with the coin two units above the
	/// variant.
	/// </summary>
	static GameObject VeiculoVariavel ()
	{
		GameObject p = Motor.NovoPrefab ("VeiculoVariavel");
		VeiculoVariavel v = p.AddComponent<VeiculoVariavel> ();
		v.veiculos = new VeiculoVariavelHelper[2];
		for (int i = 0; i < v.veiculos.Length; i++) {
			VeiculoVariavelHelper h = Filho (p.transform, "variante" + i).AddComponent<VeiculoVariavelHelper> ();
			h.meshesVeiculo = Varios<Renderer> (h.transform, "mesh", 2);
			h.matAtivoLista = new Material[] { new Material (), new Material () };
			Preencher (h);
			h.farois.SetActive (false);
			h.posicaoMoeda.localPosition = new Vector3 (0, 2, 0);
			v.veiculos [i] = h;
		}
		Preencher (v);
		// Drop reads icoDrop, which Preencher (v) has just created.
		Drop (v);
		return p;
	}

	static GameObject VeiculoSimples ()
	{
		GameObject p = Motor.NovoPrefab ("VeiculoSimples");
		VeiculoSimples v = p.AddComponent<VeiculoSimples> ();
		v.matAtivo = new Material[] { new Material (), new Material () };
		Preencher (v);
		v.farois.SetActive (false);
		Drop (v);
		return p;
	}

	/// <summary>
	/// Adds the Animation the drop icon needs; icoDrop must already be filled, or this throws.
	/// </summary>
	static void Drop (Veiculo v)
	{
		v.icoDrop.AddComponent<Animation> ();
	}

	static Item Item (TipoItem tipo)
	{
		Item item = Motor.NovoPrefab ("Item " + tipo).AddComponent<Item> ();
		item.tipoDoItem = tipo;
		Preencher (item);
		return item;
	}

	static GameObject HUD ()
	{
		GameObject p = Motor.NovoPrefab ("HUD");
		HUDHelperGame hud = p.AddComponent<HUDHelperGame> ();
		hud.canvas = p.AddComponent<Canvas> ();
		GameObject grupoTempo = Filho (p.transform, "grupoTempo");
		// The time bar sits two levels deep, at grupoTempo/barra/barraDeTempo; the frozen bar is a
		// sibling group that starts hidden.
		hud.barraDeTempo = Filho (Filho (grupoTempo.transform, "barra").transform, "barraDeTempo").AddComponent<Image> ();
		GameObject congelada = Filho (grupoTempo.transform, "barraCongelada");
		hud.barraDeTempoCongelada = Filho (congelada.transform, "barraDeTempoCongelada").AddComponent<Image> ();
		congelada.SetActive (false);
		hud.estrelasIco = Varios<Image> (p.transform, "estrelasIco", 5);
		Preencher (hud);
		Dentro (hud, "grupoControles", "btEsquerda", "btDireita", "maoEsquerda", "maoDireita");
		Dentro (hud, "grupoJogoEmPausa", "menuDoEmPausa", "toggleVibrate", "lbVibrateOn", "lbVibrateOff", "toggleAudio", "lbAudioOn", "lbAudioOff", "textoPausa");
		// btPlacares and btConquistas go into grupoGameOver first, and their labels go into them
		// in the next lines, giving a three-level nesting.
		Dentro (hud, "grupoGameOver", "jogarDeNovo", "menu", "textoResultados", "textoSemBonus", "btPlacares", "btConquistas", "btAssistirVideo",
			"pontosFinal", "recordeFinal", "moedasFinal", "lbDobrarMoedas", "moedasBonus", "btTwitter");
		Dentro (hud, "btPause", "lbPause", "lbRetomar");
		Dentro (hud, "btPlacares", "lbPlacares");
		Dentro (hud, "btConquistas", "lbConquistas");
		// The result stars live inside the game-over group and start off each one, so none shows
		// until the HUD turns them on.
		foreach (Image e in hud.estrelasIco) {
			e.transform.parent = hud.grupoGameOver.transform;
			e.gameObject.SetActive (false);
		}
		Inativos (hud, "grupoGameOver", "grupoJogoEmPausa", "lbRetomar", "btPause", "moedasBonus", "btPlacares", "btConquistas", "textoSemBonus");
		return p;
	}

	// --- ajudantes ---

	static Camera Camera ()
	{
		return Novo ("Main Camera").AddComponent<Camera> ();
	}

	static GameObject Novo (string nome)
	{
		return new GameObject (nome);
	}

	static GameObject Filho (Transform pai, string nome)
	{
		GameObject go = new GameObject (nome);
		go.transform.parent = pai;
		return go;
	}

	/// <summary>
	/// Makes n children named nome plus index, each with a new T, e.g. ("estrelasIco", 5) gives
	/// estrelasIco0 to estrelasIco4.
	/// </summary>
	static T[] Varios<T> (Transform pai, string nome, int n) where T : Component
	{
		T[] lista = new T[n];
		for (int i = 0; i < n; i++)
			lista [i] = Filho (pai, nome + i).AddComponent<T> ();
		return lista;
	}

	/// <summary>
	/// Cada campo publico ainda vazio ganha um filho com nome do campo (textos, imagens, botoes, grupos...)
	/// ou um recurso em branco (sprites, sons, texturas, materiais).
	/// </summary>
	static void Preencher (Component c)
	{
		// GetFields with these flags also returns public fields inherited from the script's base
		// classes, such as a vehicle's icoDrop.
		foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			// Fields that already hold a value are kept, including every value-type field, which
			// is never null; fields declared by classes in GameObject's assembly are skipped as
			// well, so only the game scripts' own fields are filled.
			if (f.GetValue (c) != null || f.DeclaringType.Assembly == typeof (GameObject).Assembly) continue;
			// Strings, arrays and components defined outside GameObject's assembly match no branch
			// and stay null.
			Type t = f.FieldType;
			object valor = null;
			if (t == typeof (GameObject)) valor = Filho (c.transform, f.Name);
			else if (t == typeof (Transform)) valor = Filho (c.transform, f.Name).transform;
			else if (t == typeof (Renderer)) {
				Renderer r = Filho (c.transform, f.Name).AddComponent<Renderer> ();
				// A Renderer also gets a new material named after the field, so code reading
				// sharedMaterial finds one.
				r.sharedMaterial = new Material { name = f.Name };
				valor = r;
			} else if (typeof (Component).IsAssignableFrom (t) && t.Assembly == typeof (GameObject).Assembly)
				valor = Filho (c.transform, f.Name).AddComponent (t);
			else if (typeof (UnityEngine.Object).IsAssignableFrom (t) && !typeof (Component).IsAssignableFrom (t)) {
				// Needs a public parameterless constructor; a type without one makes
				// CreateInstance throw.
				UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance (t);
				o.name = f.Name;
				valor = o;
			}
			if (valor != null) f.SetValue (c, valor);
		}
	}

	/// <summary>
	/// Gives the GameObject behind a field: the field's own GameObject, or the object its component
	/// sits on. An unknown field name or a null value throws, and a field that is neither type
	/// fails the cast.
	/// </summary>
	static GameObject Objeto (Component c, string campo)
	{
		object v = c.GetType ().GetField (campo).GetValue (c);
		return v as GameObject ?? ((Component)v).gameObject;
	}

	/// <summary>
	/// The group is itself a field name, and its object becomes the parent of each listed field's
	/// object.
	/// </summary>
	static void Dentro (Component c, string grupo, params string[] campos)
	{
		Transform g = Objeto (c, grupo).transform;
		foreach (string campo in campos) Objeto (c, campo).transform.parent = g;
	}

	static void Inativos (Component c, params string[] campos)
	{
		foreach (string campo in campos) Objeto (c, campo).SetActive (false);
	}
}
