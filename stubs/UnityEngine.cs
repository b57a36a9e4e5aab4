// Stand-in for the Unity engine, which is not rebuilt: only the members that the scripts in src/
// call, and what the host in example/ needs to drive them. There is no renderer; Physics.Raycast
// computes against box colliders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>Clones a GameObject with copies of its components into the scene.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.components.Clear();
			foreach (var c in source.components)
			{
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform = clone.GetComponent<Transform>();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static void Destroy (Object obj)
		{
			GameObject.scene.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object
	{
		/// <summary>Every object of the loaded scene; a new GameObject joins it.</summary>
		public static readonly List<GameObject> scene = new List<GameObject>();
		public readonly List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

		public static GameObject Find (string name) => scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

		public static GameObject[] FindGameObjectsWithTag (string tag) => scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

		/// <summary>Calls the method of that name, non-public too, on each component that has it.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var c in components.ToArray())
			{
				var m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		public void SendMessageUpwards (string methodName, object value = null)
		{
			SendMessage(methodName, value);
			transform.parent?.gameObject.SendMessageUpwards(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	/// <summary>A box centred on its transform's position.</summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
		public Vector3 up => rotation * Vector3.up;

		/// <summary>A direct child by name.</summary>
		public Transform FindChild (string name) => GameObject.scene.FirstOrDefault(g => g.transform.parent == this && g.name == name)?.transform;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString () => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };

		/// <summary>Rotates v: v + w·t + q×t, where t = 2·(q×v).</summary>
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var t = new Vector3(2 * (q.y * v.z - q.z * v.y), 2 * (q.z * v.x - q.x * v.z), 2 * (q.x * v.y - q.y * v.x));
			return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color green => new Color { g = 1, a = 1 };
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction * (1 / (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z));
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest collider box of an active object that the ray meets within distance,
		/// skipping a box that holds the ray's origin.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = distance };
			foreach (var g in GameObject.scene.Where(o => o.activeInHierarchy && o.GetComponent<Collider>() != null))
			{
				var size = g.GetComponent<Collider>().size;
				float near = 0, far = hit.distance;
				bool inside = true;
				for (int a = 0; a < 3; a++)
				{
					float o = ray.origin[a], d = ray.direction[a], lo = g.transform.position[a] - size[a] / 2, hi = lo + size[a];
					inside &= o >= lo && o <= hi;
					if (d == 0)
					{
						if (o < lo || o > hi) far = -1;
						continue;
					}
					near = Math.Max(near, Math.Min((lo - o) / d, (hi - o) / d));
					far = Math.Min(far, Math.Max((lo - o) / d, (hi - o) / d));
				}
				if (!inside && near <= far) hit = new RaycastHit { transform = g.transform, distance = near };
			}
			return hit.transform != null;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		/// <summary>Kept across level loads, as in Unity.</summary>
		public static float timeScale = 1;
	}

	/// <summary>Saved prefs, in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt (string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static void SetInt (string key, int value) => prefs[key] = value;
		public static string GetString (string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetString (string key, string value) => prefs[key] = value;
	}

	public static class Application
	{
		/// <summary>The level a script asked for, for the host to load.</summary>
		public static int? levelToLoad;
		public static bool isEditor => false;
		public static void LoadLevel (int index) => levelToLoad = index;
	}

	public static class Debug
	{
		/// <summary>Nothing is drawn: there is no renderer.</summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	public enum KeyCode { R }

	public static class Input
	{
		/// <summary>The key the host pressed in this frame.</summary>
		public static KeyCode? down;
		public static bool GetKeyDown (KeyCode key) => down == key;
	}
}
