// Stand-in for the Unity engine's player loop, scene loading and Resources, plus the small API that the
// host in example/ drives it with: register and load scenes, make prefabs, step a frame, press a key,
// find the live objects of a type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Motor
	{
		internal static List<GameObject> objetos = new List<GameObject> ();
		internal static List<Coroutine> corrotinas = new List<Coroutine> ();
		internal static HashSet<KeyCode> teclasDoQuadro = new HashSet<KeyCode> ();
		internal static string cenaAtiva = "", cenaPendente;
		internal static double tempo;
		static int quadro;
		static bool construindo, fimDoQuadro;
		static List<MonoBehaviour> fila = new List<MonoBehaviour> ();
		static HashSet<KeyCode> teclasPendentes = new HashSet<KeyCode> ();
		static List<KeyValuePair<double, Action>> adiados = new List<KeyValuePair<double, Action>> ();
		static Dictionary<string, Action> cenas = new Dictionary<string, Action> ();
		static Dictionary<string, Object> recursos = new Dictionary<string, Object> ();
		static Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo> ();
		static Dictionary<Type, List<FieldInfo>> campos = new Dictionary<Type, List<FieldInfo>> ();

		// --- API do host ---

		public static void RegistrarCena (string nome, Action construtor) { cenas [nome] = construtor; }
		public static void RegistrarRecurso (string caminho, Object recurso) { recursos [caminho] = recurso; }

		/// <summary>Um objeto fora de qualquer cena: nunca recebe mensagens, so serve de modelo a Instantiate.</summary>
		public static GameObject NovoPrefab (string nome)
		{
			GameObject go = new GameObject (nome);
			go.prefab = true;
			objetos.Remove (go);
			return go;
		}

		/// <summary>Carrega a cena ja, sem esperar o fim do quadro.</summary>
		public static void CarregarCena (string nome)
		{
			cenaPendente = null;
			Carregar (nome);
		}

		public static void PressionarTecla (KeyCode tecla) { teclasPendentes.Add (tecla); }

		/// <summary>Application.targetFrameRate, ou 60 enquanto nao foi definido.</summary>
		public static int QuadrosPorSegundo () { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 60; }

		/// <summary>Os objetos vivos de um tipo (GameObject ou componente), ativos ou nao, em ordem de criacao.</summary>
		public static List<T> Encontrar<T> ()
		{
			List<T> lista = new List<T> ();
			foreach (GameObject go in objetos) {
				if (!go || go.transform.root.gameObject.prefab) continue;
				if (go is T g) lista.Add (g);
				foreach (Component c in go.componentes)
					if (c is T t) lista.Add (t);
			}
			return lista;
		}

		/// <summary>Um quadro: Starts pendentes, Update, corrotinas, LateUpdate, fim de quadro, cena pendente.</summary>
		public static void Quadro ()
		{
			quadro++;
			teclasDoQuadro = teclasPendentes;
			teclasPendentes = new HashSet<KeyCode> ();
			Time.deltaTime = 1f / QuadrosPorSegundo () * Time.timeScale;
			tempo += Time.deltaTime;
			Time.time = (float)tempo;

			bool houve = true;
			while (houve) {
				houve = false;
				foreach (MonoBehaviour mb in Vivos ())
					if (!mb.iniciou && mb.ligado) {
						mb.iniciou = true;
						houve = true;
						Chamar (mb, "Start");
					}
			}
			foreach (MonoBehaviour mb in Vivos ())
				if (mb.iniciou && mb.ligado) Chamar (mb, "Update");
			RodarCorrotinas ();
			foreach (var a in adiados.ToArray ())
				if (a.Key <= tempo + 1e-5) {
					adiados.Remove (a);
					try {
						a.Value ();
					} catch (Exception e) {
						Console.Error.WriteLine (e);
					}
				}
			foreach (MonoBehaviour mb in Vivos ())
				if (mb.iniciou && mb.ligado) Chamar (mb, "LateUpdate");
			fimDoQuadro = true;
			RodarCorrotinas ();
			fimDoQuadro = false;
			teclasDoQuadro.Clear ();
			if (cenaPendente != null) {
				string nome = cenaPendente;
				cenaPendente = null;
				Carregar (nome);
			}
		}

		// --- por dentro ---

		internal static Object Recurso (string caminho)
		{
			Object o;
			return recursos.TryGetValue (caminho, out o) ? o : null;
		}

		// Uma resposta de servico que chega depois de tanto tempo de jogo.
		internal static void Adiar (float segundos, Action acao)
		{
			adiados.Add (new KeyValuePair<double, Action> (tempo + segundos, acao));
		}

		static void Carregar (string nome)
		{
			Action construtor;
			if (!cenas.TryGetValue (nome, out construtor)) {
				Console.Error.WriteLine ("Scene '" + nome + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in objetos.ToArray ())
				if (go && go.transform.parent == null && !go.manter) Object.Destroy (go);
			objetos.RemoveAll (go => !go || go.transform.root.gameObject.prefab);
			corrotinas.RemoveAll (c => c.fim);
			cenaAtiva = nome;
			Console.WriteLine ("scene: " + nome);
			construindo = true;
			try {
				construtor ();
			} finally {
				construindo = false;
			}
			List<MonoBehaviour> f = fila;
			fila = new List<MonoBehaviour> ();
			foreach (MonoBehaviour mb in f)
				if (mb.gameObject.activeInHierarchy) Ativar (mb);
		}

		static List<MonoBehaviour> Vivos ()
		{
			List<MonoBehaviour> lista = new List<MonoBehaviour> ();
			foreach (GameObject go in objetos)
				if (go.activeInHierarchy)
					foreach (Component c in go.componentes)
						if (c is MonoBehaviour mb && mb.ligado) lista.Add (mb);
			return lista;
		}

		internal static void AoAdicionar (MonoBehaviour mb)
		{
			if (construindo) fila.Add (mb);
			else if (mb.gameObject.activeInHierarchy) Ativar (mb);
		}

		// O objeto acabou de ficar ativo (ou foi criado por Instantiate): Awake e OnEnable na arvore.
		internal static void AoAtivar (GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.componentes.ToArray ())
				if (c is MonoBehaviour mb) {
					if (construindo) fila.Add (mb);
					else Ativar (mb);
				}
			foreach (Transform t in go.transform.filhos.ToArray ())
				AoAtivar (t.gameObject);
		}

		internal static void AoDesativar (GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.componentes.ToArray ())
				if (c is MonoBehaviour mb) {
					Desligar (mb);
					PararCorrotinas (mb);
				}
			foreach (Transform t in go.transform.filhos.ToArray ())
				AoDesativar (t.gameObject);
		}

		internal static void Ativar (MonoBehaviour mb)
		{
			if (mb.destruido) return;
			if (!mb.acordou) {
				mb.acordou = true;
				Chamar (mb, "Awake");
			}
			if (!mb.ligado && mb.enabled && !mb.destruido && mb.gameObject.activeInHierarchy) {
				mb.ligado = true;
				Chamar (mb, "OnEnable");
			}
		}

		internal static void Desligar (MonoBehaviour mb)
		{
			if (!mb.ligado) return;
			mb.ligado = false;
			Chamar (mb, "OnDisable");
		}

		static void PararCorrotinas (MonoBehaviour mb)
		{
			foreach (Coroutine c in corrotinas)
				if (ReferenceEquals (c.dono, mb)) c.fim = true;
		}

		internal static void DestruirComponente (Component c)
		{
			if (c.destruido) return;
			if (c is MonoBehaviour mb) {
				Desligar (mb);
				if (mb.acordou) Chamar (mb, "OnDestroy");
				PararCorrotinas (mb);
			}
			c.destruido = true;
		}

		internal static void DestruirArvore (GameObject go)
		{
			if (go.destruido) return;
			foreach (Component c in go.componentes.ToArray ())
				DestruirComponente (c);
			go.destruido = true;
			foreach (Transform t in go.transform.filhos.ToArray ())
				DestruirArvore (t.gameObject);
		}

		// Envia uma mensagem pelo nome, privada ou nao, como o motor; um erro do script e impresso e o jogo segue.
		internal static void Chamar (MonoBehaviour mb, string nome)
		{
			Type tipo = mb.GetType ();
			var chave = (tipo, nome);
			MethodInfo m;
			if (!metodos.TryGetValue (chave, out m)) {
				for (Type t = tipo; m == null && t != typeof (MonoBehaviour); t = t.BaseType)
					m = t.GetMethod (nome, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				metodos [chave] = m;
			}
			if (m == null) return;
			try {
				m.Invoke (mb, null);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}

		internal static void Avancar (Coroutine c)
		{
			bool continua;
			try {
				continua = c.rotina.MoveNext ();
			} catch (Exception e) {
				Console.Error.WriteLine (e);
				continua = false;
			}
			if (!continua) {
				c.fim = true;
				return;
			}
			c.espera = c.rotina.Current;
			c.quadro = quadro;
			c.antesDoFim = !fimDoQuadro;
			if (c.espera is WaitForSeconds w) c.ate = tempo + w.segundos;
		}

		static void RodarCorrotinas ()
		{
			foreach (Coroutine c in corrotinas.ToArray ()) {
				if (c.fim) continue;
				bool pronta;
				if (c.espera is WaitForEndOfFrame) pronta = fimDoQuadro && (c.quadro < quadro || c.antesDoFim);
				else if (fimDoQuadro || c.quadro >= quadro) pronta = false;
				else if (c.espera is WaitForSeconds) pronta = tempo >= c.ate - 1e-5;
				else if (c.espera is WWW www) pronta = www.Esperar ();
				else pronta = true;
				if (pronta) Avancar (c);
			}
			corrotinas.RemoveAll (c => c.fim);
		}

		// Copia a arvore sem mensagens; o mapa liga cada objeto do original a sua copia.
		internal static GameObject CopiarArvore (GameObject origem, Transform pai, Dictionary<object, object> mapa)
		{
			GameObject novo = new GameObject (origem.name);
			novo.ativo = origem.ativo;
			Transform to = origem.transform, tn = novo.transform;
			mapa [origem] = novo;
			mapa [to] = tn;
			tn.localPosition = to.localPosition;
			tn.localEulerAngles = to.localEulerAngles;
			tn.localScale = to.localScale;
			if (pai != null) {
				tn.pai = pai;
				pai.filhos.Add (tn);
			}
			foreach (Component c in origem.componentes) {
				if (c is Transform) continue;
				Component k = c.Clonar ();
				k.go = novo;
				if (k is MonoBehaviour m) m.acordou = m.ligado = m.iniciou = false;
				k.AoCopiar ();
				novo.componentes.Add (k);
				mapa [c] = k;
			}
			foreach (Transform t in to.filhos)
				CopiarArvore (t.gameObject, tn, mapa);
			return novo;
		}

		// Referencias para dentro da arvore copiada passam a apontar para a copia; as outras sao divididas.
		internal static void RemapearCampos (Component c, Dictionary<object, object> mapa)
		{
			List<FieldInfo> lista;
			if (!campos.TryGetValue (c.GetType (), out lista)) {
				lista = new List<FieldInfo> ();
				for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType)
					lista.AddRange (t.GetFields (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
				campos [c.GetType ()] = lista;
			}
			object n;
			foreach (FieldInfo f in lista) {
				object v = f.GetValue (c);
				if (v is Object) {
					if (mapa.TryGetValue (v, out n)) f.SetValue (c, n);
				} else if (v is Array a && typeof (Object).IsAssignableFrom (a.GetType ().GetElementType ())) {
					Array na = (Array)a.Clone ();
					for (int i = 0; i < na.Length; i++) {
						object e = na.GetValue (i);
						if (e != null && mapa.TryGetValue (e, out n)) na.SetValue (n, i);
					}
					f.SetValue (c, na);
				} else if (v is Events.UnityEventBase ev) {
					f.SetValue (c, ev.Copiar ());
				}
			}
		}
	}

	public static class Resources
	{
		public static Object Load (string path) { return Motor.Recurso (path); }
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) { return Motor.teclasDoQuadro.Contains (key); }
	}

	public enum KeyCode { Escape, Pause, H }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Vale no fim do quadro, como no motor.</summary>
		public static void LoadScene (string sceneName) { Motor.cenaPendente = sceneName; }
		public static Scene GetActiveScene () { return new Scene { name = Motor.cenaAtiva }; }
	}
}
