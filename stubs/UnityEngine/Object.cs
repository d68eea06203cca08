// Stand-in for the Unity engine: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		string objectName;
		internal bool destroyed;
		public string name {
			get => this is Component c ? ((Object)c.gameObject).objectName : objectName;
			set { if (this is Component c) ((Object)c.gameObject).objectName = value; else objectName = value; }
		}
		public static implicit operator bool (Object o) => o is not null && !o.destroyed;
		public static bool operator == (Object a, Object b) => !a ? !b : ReferenceEquals(a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => ReferenceEquals(this, o);
		public override int GetHashCode () => base.GetHashCode();

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original as GameObject ?? ((Component)original).gameObject, null, map);
			// Only fields that hold an Object directly are pointed at the copies; Unity also
			// remaps such references kept in arrays and lists.
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(Engine.Members | System.Reflection.BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) Engine.Activated(copy, true);
			return map[original];
		}

		static GameObject Copy (GameObject from, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(from.name) { tag = from.tag, layer = from.layer, active = from.active };
			Transform t = go.transform, ft = from.transform;
			t.localPosition = ft.localPosition; t.localRotation = ft.localRotation; t.localScale = ft.localScale;
			if (parent) { t.parentT = parent; parent.children.Add(t); }
			map[from] = go; map[ft] = t;
			foreach (Component c in from.components.Skip(1)) {
				// MemberwiseClone copies every field, private and unserialized ones too, and
				// leaves arrays and lists shared with the original; Unity's Instantiate copies
				// only serialized fields and gives the clone its own arrays.
				var n = (Component)c.MemberwiseClone();
				n.gameObject = go; n.awoken = n.started = false;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in ft.children) Copy(child.gameObject, t, map);
			return go;
		}

		public static T FindObjectOfType<T> () where T : Object =>
			Engine.Active<T>().FirstOrDefault();

		public static void DontDestroyOnLoad (Object target) => (target as GameObject ?? ((Component)target).gameObject).keep = true;
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true, keep;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.Activated(this, !was);
		}

		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T> () => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T> () => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T> () {
			if (!activeInHierarchy) return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			if (activeInHierarchy && !Engine.building && c is MonoBehaviour b) Engine.Wake(b);
			return c;
		}

		public void SendMessage (string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			Engine.Send(this, methodName, null, false, options);
		public void SendMessage (string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			Engine.Send(this, methodName, value, true, options);

		/// <summary>
		/// A tag that no active object has gives null here, whatever the tag; Unity also gives null
		/// then, but throws when the tag is not defined in its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag (string tag) =>
			Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T>();
		public void SendMessage (string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			gameObject.SendMessage(methodName, options);
		public void SendMessage (string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			gameObject.SendMessage(methodName, value, options);
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Camera camera => gameObject.camera;
		public AudioSource audio => gameObject.audio;
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get => isEnabled;
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy && this is MonoBehaviour b) Engine.Call(b, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
		public void CancelInvoke (string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		/// <summary>
		/// Returns nothing here, where Unity returns a Coroutine that can be yielded or stopped.
		/// </summary>
		public void StartCoroutine (string methodName, object value = null) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started because the game object '" + name + "' is inactive!");
				return;
			}
			var m = Engine.Find(GetType(), methodName, value, value != null);
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			Engine.routines.Add(new Engine.Routine { owner = this, body = routine });
			Engine.Step(Engine.routines[^1]);
		}
	}

	public class Transform : Component, IEnumerable {
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentT; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		public IEnumerator GetEnumerator () => children.ToList().GetEnumerator();

		public Vector3 lossyScale => parentT is null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
		public Vector3 position {
			get => parentT is null ? localPosition : parentT.TransformPoint(localPosition);
			set => localPosition = parentT is null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation {
			get => parentT is null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint (Vector3 p) => rotation * Vector3.Scale(lossyScale, p) + position;
		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}
		public Vector3 InverseTransformDirection (Vector3 d) => Quaternion.Inverse(rotation) * d;

		/// <summary>
		/// Reparenting here never calls Engine.Activated, so moving an object under an inactive
		/// parent, or out of one, fires no OnDisable or OnEnable, as Unity would.
		/// </summary>
		public void SetParent (Transform p, bool worldPositionStays = true) {
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (!worldPositionStays) return;
			position = pos; rotation = rot;
			Vector3 ps = p is null ? Vector3.one : p.lossyScale;
			localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		public void Rotate (Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
	}
}
