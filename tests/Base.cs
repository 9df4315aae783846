using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh start of the game would: PlayerPrefs in a new folder, the game's static
/// fields and the services' state cleared, no live objects, a fixed random seed; the console is captured.
/// </summary>
public abstract class Base : IDisposable
{
	static readonly TextWriter console = Console.Out;
	protected readonly StringWriter saida = new StringWriter ();
	readonly string pasta = Path.Combine (Path.GetTempPath (), "jogo-teste-" + Guid.NewGuid ().ToString ("N"));

	static Base ()
	{
		CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.GetCultureInfo ("en-US");
		Cenas.Registrar ();
		// O pedido da data vai ao servidor de hora local, como o http_proxy faz ao jogar.
		HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:" + ServidorDeHora.Iniciar (0));
	}

	protected Base ()
	{
		CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo ("en-US");
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", pasta);
		Environment.SetEnvironmentVariable ("ANDROID_SDK_INT", null);
		foreach (GameObject go in Motor.Encontrar<GameObject> ()) UnityEngine.Object.Destroy (go);
		Type[] servicos = { typeof (PlayGamesPlatform), typeof (Social), typeof (Advertisement), typeof (UnityPurchasing) };
		foreach (Type t in typeof (GameManager).Assembly.GetTypes ().Concat (servicos))
			foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly && f.FieldType != typeof (string) && !t.ContainsGenericParameters)
					f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
		Time.timeScale = 1;
		Application.targetFrameRate = -1;
		AnalyticsEvent.registrados.Clear ();
		UnityEngine.Random.InitState (7);
		Console.SetOut (saida);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		if (Directory.Exists (pasta)) Directory.Delete (pasta, true);
	}

	protected static void Cena (string nome) { Motor.CarregarCena (nome); }
	protected static string Cmd (string linha) { return Comandos.Executar (linha); }
	protected static void Esperar (float segundos) { Comandos.Esperar (segundos); }
	protected static string Tela () { return Comandos.Mostrar (); }
	protected static T Um<T> () { return Motor.Encontrar<T> () [0]; }
	protected static object Privado (object o, string campo) { return o.GetType ().GetField (campo, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue (o); }

	/// <summary>Um jogador que ja respondeu ao convite do Google Games, com estas moedas, no menu.</summary>
	protected static void Menu (int moedas = 0)
	{
		PlayerPrefs.SetInt ("Social", 0);
		PlayerInfo.GetInstance ().SetMoedas (moedas);
		PlayerInfo.GetInstance ().Salvar ();
		Cena ("Menu");
		Esperar (0.5f);
	}

	protected static void Nivel (string nome = "Porto")
	{
		Cena (nome);
		Esperar (0.1f);
		Um<GameManager> ().probabilidadeItens = int.MaxValue;
	}

	protected static ArrayList Fila () { return (ArrayList)Privado (Um<GameManager> (), "slots"); }
	protected static Slot Frente () { return (Slot)Fila () [0]; }

	/// <summary>Toca o lado da vaga da frente; sem inverterControles, o botao da esquerda responde a direita.</summary>
	protected static void Tocar (bool certo)
	{
		bool direita = Frente ().GetDirecao () == Direcao.ESQUERDA;
		Assert.Equal ("", Cmd ("tap HUDHelperGame." + (direita == certo ? "btDireita" : "btEsquerda")));
	}

	protected static PlayerInfo Salvo ()
	{
		return JsonUtility.FromJson<PlayerInfo> (PlayerPrefs.GetString ("PlayerInfo"));
	}

	protected string Linhas () { return saida.ToString (); }
}
