// Stand-in for Unity's UI (UnityEngine.UI) and UnityEvents: texts, images, buttons, toggles and canvases
// keep their state; a button's onClick and a toggle's onValueChanged call their listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase Copiar ();
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> ouvintes = new List<UnityAction> ();
		public void AddListener (UnityAction call) { ouvintes.Add (call); }
		public void RemoveListener (UnityAction call) { ouvintes.Remove (call); }
		public void Invoke ()
		{
			foreach (UnityAction a in ouvintes.ToArray ()) a ();
		}
		internal override UnityEventBase Copiar ()
		{
			UnityEvent e = (UnityEvent)MemberwiseClone ();
			e.ouvintes = new List<UnityAction> (ouvintes);
			return e;
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> ouvintes = new List<UnityAction<T0>> ();
		public void AddListener (UnityAction<T0> call) { ouvintes.Add (call); }
		public void RemoveListener (UnityAction<T0> call) { ouvintes.Remove (call); }
		public void Invoke (T0 arg0)
		{
			foreach (UnityAction<T0> a in ouvintes.ToArray ()) a (arg0);
		}
		internal override UnityEventBase Copiar ()
		{
			UnityEvent<T0> e = (UnityEvent<T0>)MemberwiseClone ();
			e.ouvintes = new List<UnityAction<T0>> (ouvintes);
			return e;
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
		public Sprite sprite;
		/// <summary>
		/// The transform here is a plain Transform, while Unity's Image.rectTransform returns a
		/// RectTransform.
		/// </summary>
		public Transform rectTransform { get { return transform; } }
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public class Toggle : Behaviour
	{
		public class ToggleEvent : UnityEvent<bool> { }
		bool valor;
		public ToggleEvent onValueChanged = new ToggleEvent ();

		/// <summary>Uma mudanca de valor chama onValueChanged.</summary>
		public bool isOn {
			get { return valor; }
			set {
				if (valor == value) return;
				valor = value;
				onValueChanged.Invoke (value);
			}
		}
	}

	/// <summary>
	/// This stub's Canvas has no members at all, while Unity's Canvas exposes settings such as
	/// renderMode and sortingOrder.
	/// </summary>
	public class Canvas : Behaviour { }

	public class CanvasScaler : Behaviour
	{
		public float matchWidthOrHeight;
	}
}
