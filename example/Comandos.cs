// The host's commands, one a line: wait S, tap Component.field, call Component.Method [arg], key KeyCode,
// show. Component may be followed by [i] for its i-th live instance.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Comandos
{
	/// <summary>Executa uma linha e devolve o que ela mostra.</summary>
	public static string Executar (string linha)
	{
		// Splits only at the first space, so "call X.M 1" keeps "X.M 1" whole as the argument; a
		// blank line returns nothing.
		string[] partes = linha.Trim ().Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (partes.Length == 0) return "";
		string arg = partes.Length > 1 ? partes [1].Trim () : null;
		switch (partes [0]) {
		case "wait":
			// Invariant culture keeps "0.5" a number whatever the machine's locale; a missing
			// argument throws, and the host prints the error.
			Esperar (float.Parse (arg, CultureInfo.InvariantCulture));
			return "";
		case "key":
			Motor.PressionarTecla (Enum.Parse<KeyCode> (arg));
			// One frame runs right after the press, so the scripts see it before the next command.
			Motor.Quadro ();
			return "";
		case "tap":
			return Tocar (arg);
		case "call":
			return Chamar (arg);
		case "show":
			return Mostrar ();
		default:
			return "unknown command: " + partes [0];
		}
	}

	/// <summary>Roda S segundos de quadros, no ritmo de targetFrameRate.</summary>
	public static void Esperar (float segundos)
	{
		// Runs round(S × frames per second) frames, e.g. wait 0.5 at 60 gives 30; the rate is read
		// again on each pass.
		for (int i = 0; i < Math.Round (segundos * Motor.QuadrosPorSegundo ()); i++) Motor.Quadro ();
	}

	static Component Componente (string nome)
	{
		int indice = 0;
		int a = nome.IndexOf ('[');
		if (a >= 0) {
			// "HUDHelperMenu[1]" gives index 1 and name "HUDHelperMenu".
			indice = int.Parse (nome.Substring (a + 1, nome.IndexOf (']') - a - 1));
			nome = nome.Substring (0, a);
		}
		// Matches the exact runtime type name, so a base class name finds nothing; too few matches
		// gives null.
		return Motor.Encontrar<Component> ().Where (c => c.GetType ().Name == nome).ElementAtOrDefault (indice);
	}

	static string Tocar (string alvo)
	{
		// The last dot divides component from field, so an index in brackets stays on the
		// component side.
		int p = alvo.LastIndexOf ('.');
		Component c = Componente (alvo.Substring (0, p));
		if (c == null) return "no " + alvo.Substring (0, p);
		object campo = c.GetType ().GetField (alvo.Substring (p + 1)).GetValue (c);
		// The field must hold a Behaviour; anything else fails the cast, and an empty field
		// throws.
		Behaviour b = (Behaviour)campo;
		if (!b.gameObject.activeInHierarchy) return alvo + " is not on screen";
		// A button fires only while interactable; a toggle flips; any other behaviour only passes
		// the on-screen check.
		if (campo is Button bt) {
			if (!bt.interactable) return alvo + " is disabled";
			bt.onClick.Invoke ();
		} else if (campo is Toggle t) {
			t.isOn = !t.isOn;
		}
		return "";
	}

	static string Chamar (string texto)
	{
		string[] partes = texto.Split (' ', 2);
		int p = partes [0].LastIndexOf ('.');
		Component c = Componente (partes [0].Substring (0, p));
		if (c == null) return "no " + partes [0].Substring (0, p);
		// The method is looked up by name alone, so an overloaded name throws an ambiguity error.
		MethodInfo m = c.GetType ().GetMethod (partes [0].Substring (p + 1), BindingFlags.Public | BindingFlags.Instance);
		object[] args = null;
		ParameterInfo[] ps = m.GetParameters ();
		// One parameter converts the text argument, an enum by its member name, e.g. "call
		// MainMenuManager.TrocarSelecaoGUI 1" passes the int 1; with no parameter, args stays
		// null.
		if (ps.Length == 1) {
			Type t = ps [0].ParameterType;
			args = new object[] { t.IsEnum ? Enum.Parse (t, partes [1]) : Convert.ChangeType (partes [1], t, CultureInfo.InvariantCulture) };
		}
		m.Invoke (c, args);
		return "";
	}

	/// <summary>A tela: a cena, cada texto ativo, cada botao e caixa ativos, cada imagem e luz ativas, cada vaga ativa (ou item) com seu lado.</summary>
	public static string Mostrar ()
	{
		StringBuilder s = new StringBuilder ("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name + "\n");
		// One line per active behaviour, in the order Encontrar returns them; texts, images and
		// lights count only when enabled, buttons and toggles also when their component is
		// disabled.
		foreach (Behaviour b in Motor.Encontrar<Behaviour> ()) {
			if (!b.gameObject.activeInHierarchy) continue;
			if (b is Text t && t.enabled) s.Append ("  text ").Append (t.gameObject.name).Append (": ").Append (t.text).Append ('\n');
			else if (b is Button bt) s.Append ("  button ").Append (bt.gameObject.name).Append (bt.interactable ? "" : " (disabled)").Append ('\n');
			else if (b is Toggle tg) s.Append ("  toggle ").Append (tg.gameObject.name).Append (tg.isOn ? " [x]" : " [ ]").Append ('\n');
			else if (b is Image im && im.enabled) s.Append ("  image ").Append (im.gameObject.name).Append (im.sprite ? " " + im.sprite.name : "").Append (" fill ").Append (im.fillAmount.ToString ("F2", CultureInfo.InvariantCulture)).Append ('\n');
			else if (b is Light l && l.enabled) s.Append ("  light ").Append (l.gameObject.name).Append (" intensity ").Append (l.intensity.ToString ("F2", CultureInfo.InvariantCulture)).Append ('\n');
			else if (b is Slot sl) s.Append (sl is Item it ? "  item " + it.tipoDoItem + " " : "  slot ").Append (sl.GetDirecao ()).Append (" x=").Append (sl.transform.position.x.ToString ("F1", CultureInfo.InvariantCulture)).Append ('\n');
		}
		return s.ToString ();
	}
}
