// Stand-in for the engine's components and assets (namespace UnityEngine): Camera and Physics
// with rays against box colliders, Renderer, Material, Mesh, MeshFilter, TrailRenderer, Animation,
// AudioClip, AudioSource, Texture2D and TextAsset. No renderer and no speaker run here: these keep
// their state, and a sound that plays is logged.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = Vector3.Normalize(direction);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>
		/// The camera tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Camera camera in Engine.All<Camera>())
					if (camera.tag == "MainCamera")
						return camera;
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		/// <summary>
		/// A perspective ray through a screen pixel (origin bottom-left), from fieldOfView and the
		/// screen's aspect.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tanHalf = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = Screen.width / (float)Screen.height;
			float x = (position.x / Screen.width * 2f - 1f) * tanHalf * aspect;
			float y = (position.y / Screen.height * 2f - 1f) * tanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}
	}

	public class Collider : Component
	{
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest collider whose box, a unit cube placed by its object's transform, the ray
		/// crosses. A collider scaled to zero is never hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach (Collider collider in Engine.All<Collider>())
			{
				Transform t = collider.transform;
				if (t.HasZeroScale())
					continue;
				Vector3 o = t.InverseTransformPoint(origin);
				Vector3 d = t.InverseTransformPoint(origin + direction) - o;
				float near = 0f;
				float far = float.PositiveInfinity;
				if (!Slab(o.x, d.x, ref near, ref far) || !Slab(o.y, d.y, ref near, ref far) || !Slab(o.z, d.z, ref near, ref far))
					continue;
				if (near < nearest)
				{
					nearest = near;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}

		private static bool Slab(float origin, float direction, ref float near, ref float far)
		{
			if (Math.Abs(direction) < 1e-9f)
				return origin >= -0.5f && origin <= 0.5f;
			float t1 = (-0.5f - origin) / direction;
			float t2 = (0.5f - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

		public Material(string name)
		{
			this.name = name;
		}

		public Material(Material source)
		{
			name = source.name;
			floats = new Dictionary<string, float>(source.floats);
			vectors = new Dictionary<string, Vector4>(source.vectors);
		}

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			float value;
			return floats.TryGetValue(propertyName, out value) ? value : 0f;
		}

		public void SetVector(string propertyName, Vector4 value)
		{
			vectors[propertyName] = value;
		}

		public Vector4 GetVector(string propertyName)
		{
			Vector4 value;
			return vectors.TryGetValue(propertyName, out value) ? value : new Vector4();
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		public Material material { get; set; }

		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}

		/// <summary>
		/// A cloned renderer gets its own copy of the material.
		/// </summary>
		internal override Component Copy()
		{
			Renderer copy = (Renderer)MemberwiseClone();
			if (material != null)
				copy.material = new Material(material);
			return copy;
		}
	}

	public class TrailRenderer : Renderer
	{
		public float endWidth;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string clipName]
		{
			get
			{
				AnimationState state;
				return states.TryGetValue(clipName, out state) ? state : null;
			}
		}

		public void AddClip(string clipName)
		{
			states[clipName] = new AnimationState();
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		/// <summary>
		/// Seconds.
		/// </summary>
		public float length { get; private set; }
	}

	public class AudioSource : Behaviour
	{
		private bool playing;
		private float startTime;

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;

		/// <summary>
		/// A source that does not loop stops once its clip's length has passed.
		/// </summary>
		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time < startTime + clip.length); }
		}

		public void Play()
		{
			playing = true;
			startTime = Time.time;
			Engine.Log("play " + (clip == null ? "nothing" : clip.name));
		}

		public void Stop()
		{
			playing = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Engine.Log("play " + (clip == null ? "nothing" : clip.name));
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(string name)
		{
			this.name = name;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}
}
