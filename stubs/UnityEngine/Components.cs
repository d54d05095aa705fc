// Stand-in for the engine's components: plain data that the game reads and writes, with the small
// computations the game reads back (camera projection, 2D ray hits, forces). No rendering, no
// physics simulation, no animation playback.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	//------------------------------------------------------------------------
	/// <summary>
	/// Orthographic camera looking along +z.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach(GameObject o in Engine.objects)
					if(o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

		/// <summary>
		/// The projection here is always orthographic and ignores the camera's rotation, whereas
		/// Unity also handles perspective cameras and camera orientation.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit + c.x, (s.y - Screen.height / 2f) / PixelsPerUnit + c.y, s.z + c.z);
		}

		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward); }
	}

	//------------------------------------------------------------------------
	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		HashSet<string> triggers = new HashSet<string>();
		float normalizedTime;
		public float stateLength = 1;

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
		/// <summary>
		/// Triggers here stay set for good, and GetBool reads them. In Unity, a trigger is consumed
		/// by the transition it fires, and GetBool reads bool parameters.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(name); }
		public bool GetBool(string name) { return triggers.Contains(name); }
		/// <summary>
		/// The state hash and layer are ignored, and the normalized time never advances; Unity
		/// switches to the given state and plays it.
		/// </summary>
		public void Play(int stateNameHash, int layer, float normalizedTime) { this.normalizedTime = normalizedTime; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { normalizedTime = normalizedTime, length = stateLength }; }
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime, length;
	}

	//------------------------------------------------------------------------
	public abstract class Collider2D : Behaviour
	{
		internal abstract bool Holds(Vector2 local);
		internal abstract Vector2[] Outline { get; }

		public Bounds bounds
		{
			get
			{
				float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
				foreach(Vector2 p in Outline)
				{
					Vector3 w = transform.TransformPoint(p);
					minX = Math.Min(minX, w.x); maxX = Math.Max(maxX, w.x);
					minY = Math.Min(minY, w.y); maxY = Math.Max(maxY, w.y);
				}
				return new Bounds { size = new Vector3(maxX - minX, maxY - minY, 0) };
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override bool Holds(Vector2 p) { return Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2; }
		internal override Vector2[] Outline
		{
			get { Vector2 h = size / 2; return new[] { h, new Vector2(-h.x, h.y), h * -1, new Vector2(h.x, -h.y) }; }
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override bool Holds(Vector2 p) { return p.magnitude <= radius; }
		internal override Vector2[] Outline
		{
			get { return new[] { new Vector2(radius, 0), new Vector2(-radius, 0), new Vector2(0, radius), new Vector2(0, -radius) }; }
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		internal override Vector2[] Outline { get { return points; } }
		internal override bool Holds(Vector2 p)
		{
			bool inside = false;
			for(int i = 0, j = points.Length - 1; i < points.Length; j = i++)
				if((points[i].y > p.y) != (points[j].y > p.y)
					&& p.x < (points[j].x - points[i].x) * (p.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
					inside = !inside;
			return inside;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics2D
	{
		/// <summary>
		/// The enabled colliders whose shape holds the point where the ray meets their z plane,
		/// nearest first.
		/// </summary>
		public static RaycastHit2D[] GetRayIntersectionAll(Ray ray)
		{
			List<KeyValuePair<float, RaycastHit2D>> hits = new List<KeyValuePair<float, RaycastHit2D>>();
			foreach(GameObject o in Engine.objects)
				foreach(Collider2D c in o.GetComponents<Collider2D>())
				{
					if(!c.isActiveAndEnabled) continue;
					float distance = (c.transform.position.z - ray.origin.z) / ray.direction.z;
					Vector3 point = ray.origin + ray.direction * distance;
					if(distance >= 0 && c.Holds(c.transform.InverseTransformPoint(point)))
						hits.Add(new KeyValuePair<float, RaycastHit2D>(distance, new RaycastHit2D { collider = c, point = point }));
				}
			hits.Sort((a, b) => a.Key.CompareTo(b.Key));
			return hits.ConvertAll(h => h.Value).ToArray();
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	//------------------------------------------------------------------------
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;

		/// <summary>
		/// The velocity changes at once here, while Unity accumulates forces and applies them at
		/// the next physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if(mode == ForceMode.Force || mode == ForceMode.Impulse) force = force * (1 / mass);
			if(mode == ForceMode.Force || mode == ForceMode.Acceleration) force = force * Time.fixedDeltaTime;
			velocity = velocity + force;
		}
	}

	public class Collider : Component
	{
		public Rigidbody attachedRigidbody
		{
			get
			{
				for(Transform t = transform; t != null; t = t.parent)
					if(t.GetComponent<Rigidbody>() is Rigidbody body) return body;
				return null;
			}
		}
	}

	//------------------------------------------------------------------------
	public class Mesh : Object { }
	public class Material : Object { }
	public class MeshFilter : Component { public Mesh sharedMesh; }

	public class Light : Behaviour
	{
		public Color color = new Color(1, 1, 1);
		public float intensity = 1;
	}

	public class ParticleSystem : Component
	{
		internal MinMaxCurve rate = new MinMaxCurve { constantMin = 10, constantMax = 10, curveScalar = 10 };
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }

		public struct EmissionModule
		{
			internal ParticleSystem system;
			public MinMaxCurve rate { get { return system.rate; } set { system.rate = value; } }
		}

		public struct MinMaxCurve
		{
			public float constantMin, constantMax, curveScalar;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		/// <summary>
		/// No audio plays, and isPlaying stays true until it is set by hand, whereas Unity clears
		/// it when the clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return Activator.CreateInstance<T>(); }
	}

	public class TextAsset : Object { public string text; }

	//------------------------------------------------------------------------
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class ExecuteInEditMode : Attribute { }
	public class SerializeField : Attribute { }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class SelectionBaseAttribute : Attribute { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(0, 0, 0);
	}

	public class Image : Behaviour
	{
		public Material material;
		public Color color = new Color(1, 1, 1);
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		UnityAction listeners;
		public void AddListener(UnityAction call) { listeners += call; }
		public void Invoke() { if(listeners != null) listeners(); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}
