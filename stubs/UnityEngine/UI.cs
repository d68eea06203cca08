// Stand-in for the Unity engine: the UI components (UnityEngine.UI) and the events they fire (UnityEngine.Events).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener (UnityAction call) => calls.Add(call);
		public void Invoke () { foreach (UnityAction call in calls.ToArray()) call(); }
	}

	public class UnityEvent<T0> {
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener (UnityAction<T0> call) => calls.Add(call);
		public void Invoke (T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	/// <summary>
	/// Nothing in this stub ever invokes onClick, whereas Unity's Button invokes it when an active,
	/// interactable button is clicked.
	/// </summary>
	public class Button : MonoBehaviour {
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : MonoBehaviour {
		bool on;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		/// <summary>Setting a new value fires onValueChanged, as in Unity.</summary>
		public bool isOn {
			get => on;
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}
	}
}
