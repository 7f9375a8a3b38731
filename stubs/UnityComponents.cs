// Stand-in for Unity's built-in components (UnityEngine is not here): the orthographic camera and
// raycasts, colliders, renderers, text, audio and particles. Nothing is drawn or played.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		/// <summary>
		/// Takes any object tagged MainCamera with a Camera, without Unity's check that the camera
		/// is enabled.
		/// </summary>
		public static Camera main { get { GameObject go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }

		Vector3 Right { get { return transform.rotation * Vector3.right; } }
		Vector3 Up { get { return transform.rotation * Vector3.up; } }
		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + Right * ((position.x - Screen.width / 2f) * UnitsPerPixel)
				+ Up * ((position.y - Screen.height / 2f) * UnitsPerPixel) + transform.forward * position.z;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(Vector3.Dot(d, Right) / UnitsPerPixel + Screen.width / 2f, Vector3.Dot(d, Up) / UnitsPerPixel + Screen.height / 2f, Vector3.Dot(d, transform.forward));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;

		/// <summary>The distance along the ray to this collider, or infinity.</summary>
		internal virtual float Hit(Ray ray) { return float.PositiveInfinity; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override float Hit(Ray ray)
		{
			// Tests the axis-aligned box that encloses the rotated box, so a rotated collider can
			// report hits Unity's oriented box test would miss.
			Vector3 scale = transform.localScale, s = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) * 0.5f;
			Vector3 r = transform.rotation * s;
			Vector3 a = transform.rotation * new Vector3(s.x, -s.y, s.z), b = transform.rotation * new Vector3(s.x, s.y, -s.z), c = transform.rotation * new Vector3(-s.x, s.y, s.z);
			Vector3 half = new Vector3(Max(r.x, a.x, b.x, c.x), Max(r.y, a.y, b.y, c.y), Max(r.z, a.z, b.z, c.z));
			Vector3 o = ray.origin - transform.position - transform.rotation * new Vector3(center.x * scale.x, center.y * scale.y, center.z * scale.z);
			float[] os = { o.x, o.y, o.z }, ds = { ray.direction.x, ray.direction.y, ray.direction.z }, hs = { half.x, half.y, half.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(ds[i]) < 1e-6f)
				{
					if (Mathf.Abs(os[i]) > hs[i]) return float.PositiveInfinity;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			return near <= far && far >= 0 ? Mathf.Max(near, 0) : float.PositiveInfinity;
		}

		static float Max(params float[] values) { return values.Max(v => Mathf.Abs(v)); }
	}

	public static class Physics
	{
		/// <summary>Hits the nearest enabled collider on an active object.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Engine.components.OfType<Collider>())
			{
				if (c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy) continue;
				float d = c.Hit(ray);
				if (d < best)
				{
					best = d;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextAlignment { Left, Center, Right }

	public class GUIText : Behaviour
	{
		public string text = "";
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	public class AudioClip : Object
	{
		public float length;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays while enabled on an active object, until its clip, if any, has run out.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float time;

		/// <summary>
		/// Counts as playing while enabled on an active object, with no Play call and even with no
		/// clip, unlike Unity, where a source plays only after Play or play-on-awake with a clip.
		/// </summary>
		public bool isPlaying { get { return enabled && gameObject.activeInHierarchy && (clip == null || time < clip.length); } }

		internal void Advance()
		{
			if (isPlaying) time += Time.fixedDeltaTime;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
