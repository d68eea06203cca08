// Stand-in for the Unity engine: rendering, physics and audio components, and the assets they hold.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Texture : Object { }
	public class Cubemap : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Material : Object {
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		internal Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material (string name) { this.name = name; }
		public Material (Material source) {
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}
		public Texture mainTexture { get => textures.GetValueOrDefault("_MainTex"); set => textures["_MainTex"] = value; }
		public void SetColor (string propertyName, Color color) => colors[propertyName] = color;
		public void SetTexture (string propertyName, Texture texture) => textures[propertyName] = texture;
		public void SetTextureOffset (string propertyName, Vector2 offset) => offsets[propertyName] = offset;
		public override string ToString () => name + string.Concat(colors.Select(c => " " + c.Key + "=" + c.Value))
			+ string.Concat(textures.Select(t => " " + t.Key + "=" + (t.Value ? t.Value.name : "none")))
			+ string.Concat(offsets.Select(o => " " + o.Key + " offset=" + o.Value));
	}

	public class Renderer : Component {
		Material shared;
		bool own;
		public bool enabled = true;
		public Material sharedMaterial { get => shared; set { shared = value; own = false; } }
		/// <summary>The renderer's own copy, made on first read.</summary>
		public Material material {
			get { if (!own && shared) { shared = new Material(shared) { name = shared.name + " (Instance)" }; own = true; } return shared; }
			set => sharedMaterial = value;
		}
		/// <summary>
		/// Counts any enabled camera within farClipPlane, whichever way it faces; Unity tests the
		/// camera's view frustum.
		/// </summary>
		public bool isVisible => enabled && gameObject.activeInHierarchy && Engine.Active<Camera>().Any(c => c.enabled && Vector3.Distance(c.transform.position, transform.position) <= c.farClipPlane);
	}

	public class Mesh : Object {
		Vector3[] points = new Vector3[0];
		public Vector3[] vertices { get => (Vector3[])points.Clone(); set => points = (Vector3[])value.Clone(); }
	}

	public class MeshFilter : Component {
		Mesh shared;
		bool own;
		public Mesh sharedMesh { get => shared; set { shared = value; own = false; } }
		/// <summary>The filter's own copy, made on first read.</summary>
		public Mesh mesh {
			get { if (!own && shared) { shared = new Mesh { name = shared.name, vertices = shared.vertices }; own = true; } return shared; }
			set { shared = value; own = true; }
		}
	}

	public class Camera : Behaviour {
		public float farClipPlane = 1000;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
	}

	/// <summary>
	/// Frame only moves a non-kinematic body by velocity; no gravity, collisions or angularVelocity
	/// act, unlike Unity's physics.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, freezeRotation;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool playOnAwake = true;
		/// <summary>
		/// Only logs; no sound plays, and playOnAwake starts nothing, unlike Unity.
		/// </summary>
		public void Play () => Debug.Log("Audio: " + (clip ? clip.name : "no clip") + (AudioListener.pause ? " (paused)" : ""));
	}

	public static class AudioListener {
		public static bool pause;
	}
}
