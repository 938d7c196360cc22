// Stand-in for Unity's UI widgets (UnityEngine.UI): their state, nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
		public bool interactable = true;
	}

	public class Slider : Behaviour
	{
		public class SliderEvent
		{
			readonly List<Action<float>> listeners = new List<Action<float>>();
			public void AddListener(Action<float> call) { listeners.Add(call); }
			public void Invoke(float value) { foreach (Action<float> a in listeners.ToArray()) a(value); }
		}

		float current;
		float max = 1f;
		/// <summary>
		/// This is a plain field: changing it does not re-clamp value or call listeners, unlike
		/// Unity's minValue setter.
		/// </summary>
		public float minValue;
		public SliderEvent onValueChanged = new SliderEvent();

		public float maxValue
		{
			get { return max; }
			set { max = value; this.value = current; }
		}
		// The value stays between minValue and maxValue; a change calls the listeners.
		public float value
		{
			get { return current; }
			set
			{
				float v = Math.Min(Math.Max(value, minValue), max);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}
}
