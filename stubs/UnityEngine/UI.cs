// A plain stand-in for Unity's UI: a label's text and a slider's value with its change listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		float current;
		public readonly SliderEvent onValueChanged = new SliderEvent();

		// A different value calls the listeners.
		public float value {
			get { return current; }
			set {
				if (value == current)
					return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}

		public class SliderEvent {
			readonly List<Action<float>> calls = new List<Action<float>>();

			public void AddListener(Action<float> call) {
				calls.Add(call);
			}

			internal void Invoke(float value) {
				foreach (Action<float> call in calls)
					call(value);
			}
		}
	}
}
