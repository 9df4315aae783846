// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with the engine's messages, Instantiate's copy and coroutines. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destruido;
		public string name;

		// Um objeto destruido vale null, como no motor.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destruido; }
		public static bool operator == (Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an == bn;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o) || (o == null && destruido); }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject origem = original as GameObject ?? ((Component)(Object)original).gameObject;
			var mapa = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			GameObject copia = Motor.CopiarArvore (origem, null, mapa);
			foreach (var par in mapa)
				if (par.Value is Component c && !(c is Transform))
					Motor.RemapearCampos (c, mapa);
			copia.transform.position = position;
			Motor.AoAtivar (copia);
			return (T)mapa [original];
		}

		public static void Destroy (Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) {
				go.transform.parent = null;
				Motor.DestruirArvore (go);
			} else if (obj is Component c) {
				Motor.DestruirComponente (c);
				c.gameObject.componentes.Remove (c);
			} else {
				obj.destruido = true;
			}
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.manter = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> componentes = new List<Component> ();
		internal bool ativo = true, manter, prefab;

		public GameObject (string nome = "GameObject")
		{
			name = nome;
			Transform t = new Transform ();
			t.go = this;
			componentes.Add (t);
			Motor.objetos.Add (this);
		}

		public Transform transform { get { return (Transform)componentes [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return ativo; } }
		public bool activeInHierarchy {
			get {
				if (!ativo || destruido) return false;
				Transform pai = transform.parent;
				return pai == null ? !prefab : pai.gameObject.activeInHierarchy;
			}
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in componentes)
				if (c is T t) return t;
			return default (T);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type tipo)
		{
			Component c = (Component)Activator.CreateInstance (tipo);
			c.go = this;
			componentes.Add (c);
			if (c is MonoBehaviour mb) Motor.AoAdicionar (mb);
			return c;
		}

		public void SetActive (bool valor)
		{
			if (ativo == valor) return;
			bool antes = activeInHierarchy;
			if (!valor) {
				if (antes) Motor.AoDesativar (this);
				ativo = false;
			} else {
				ativo = true;
				if (!antes && activeInHierarchy) Motor.AoAtivar (this);
			}
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public T GetComponent<T> () { return go.GetComponent<T> (); }

		internal Component Clonar () { return (Component)MemberwiseClone (); }
		// Acerta o que a copia de Instantiate nao deve dividir com o original.
		internal virtual void AoCopiar () { }
	}

	public class Transform : Component
	{
		internal Transform pai;
		internal List<Transform> filhos = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get { return pai == null ? localPosition : pai.position + localPosition; }
			set { localPosition = pai == null ? value : value - pai.position; }
		}
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
		public Transform root { get { return pai == null ? this : pai.root; } }

		public Transform parent {
			get { return pai; }
			set {
				Vector3 p = position;
				if (pai != null) pai.filhos.Remove (this);
				pai = value;
				if (pai != null) pai.filhos.Add (this);
				position = p;
			}
		}
	}

	public class Behaviour : Component
	{
		bool habilitado = true;
		public bool enabled {
			get { return habilitado; }
			set {
				if (habilitado == value) return;
				habilitado = value;
				if (this is MonoBehaviour mb) {
					if (value) {
						if (gameObject.activeInHierarchy) Motor.Ativar (mb);
					} else {
						Motor.Desligar (mb);
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool acordou, ligado, iniciou;

		public Coroutine StartCoroutine (IEnumerator rotina)
		{
			if (!gameObject.activeInHierarchy) {
				Console.Error.WriteLine ("Coroutine '" + rotina + "' couldn't be started because " + gameObject.name + " is inactive");
				return null;
			}
			Coroutine c = new Coroutine { rotina = rotina, dono = this };
			Motor.corrotinas.Add (c);
			Motor.Avancar (c);
			return c;
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator rotina;
		internal MonoBehaviour dono;
		internal object espera;
		internal double ate;
		internal int quadro;
		internal bool antesDoFim, fim;
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float segundos;
		public WaitForSeconds (float seconds) { segundos = seconds; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) { }
	}
}
