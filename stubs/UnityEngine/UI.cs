// Stand-in for Unity's UI and event types: Text, Image, Slider, Toggle, Button and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase { }

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public partial class Text : Behaviour
	{
		public string text = "";
		public Font font;
		public Color color = Color.black;
	}

	public partial class Image : Behaviour
	{
		public float fillAmount = 1f;
		public Sprite sprite;
	}

	public partial class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public partial class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public partial class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		/// <summary>
		/// The value is kept unclamped, while Unity's Slider clamps it to its minValue and maxValue
		/// range.
		/// </summary>
		float current;
		/// <summary>A changed value calls the listeners, as a drag or a script does in Unity.</summary>
		public float value { get => current; set { if (current == value) return; current = value; onValueChanged.Invoke(value); } }
	}

	public partial class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on = true;
		public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
	}
}
