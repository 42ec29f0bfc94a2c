// Stand-in for the Unity engine's built-in components and services the scripts call: physics
// bodies and colliders, layers, animator, audio, sprites, camera, shader and material, particles,
// time, input, saved prefs, logging, attributes and coroutine yields. No rendering, sound output or
// physics solver: each keeps the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;
		public bool isKinematic;
		public Vector2 position { get { return transform.position; } }
		/// <summary>Default force mode: one fixed step (0.02 s) of the force on a body of mass 1.</summary>
		public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f); }
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D
	{
		public bool usedByEffector;
		public Vector2 size = new Vector2(1f, 1f);
	}
	public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

	public class Collision2D
	{
		public GameObject gameObject { get; }
		public Transform transform { get { return gameObject.transform; } }
		internal Collision2D(GameObject other) { gameObject = other; }
	}

	public static class Physics2D
	{
		/// <summary>
		/// Boxes and circles are measured at the transform's position with their unscaled size or
		/// radius, and the first match in Host.Live order is returned. Unity also applies the
		/// collider's offset and the transform's scale.
		/// </summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			foreach (var c in Host.Live<Collider2D>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector2 p = c.transform.position;
				float dx = Math.Abs(point.x - p.x), dy = Math.Abs(point.y - p.y), reach = radius;
				if (c is BoxCollider2D box)
				{
					dx = Math.Max(0f, dx - box.size.x / 2f);
					dy = Math.Max(0f, dy - box.size.y / 2f);
				}
				else if (c is CircleCollider2D circle) reach += circle.radius;
				if (dx * dx + dy * dy <= reach * reach) return c;
			}
			return null;
		}
	}

	public struct LayerMask
	{
		static Dictionary<string, int> layers;
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>Reads the layer names from ProjectSettings/TagManager.asset.</summary>
		public static int NameToLayer(string layerName)
		{
			if (layers == null)
			{
				layers = new Dictionary<string, int>();
				string file = System.IO.Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
				bool inLayers = false;
				int index = 0;
				foreach (string line in System.IO.File.ReadAllLines(file))
				{
					string t = line.Trim();
					if (t == "layers:") { inLayers = true; continue; }
					if (!inLayers) continue;
					if (!t.StartsWith("-")) break;
					string layer = t.Substring(1).Trim();
					if (layer.Length > 0) layers[layer] = index;
					index++;
				}
			}
			int found;
			return layers.TryGetValue(layerName, out found) ? found : -1;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		public void SetBool(string id, bool value) { parameters[id] = value; }
		public void SetFloat(string id, float value) { parameters[id] = value; }
		/// <summary>A trigger stays set: there is no state machine here to consume it.</summary>
		public void SetTrigger(string id) { parameters[id] = true; }
		public bool GetBool(string id) { object v; return parameters.TryGetValue(id, out v) && v is bool b && b; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public float pitch = 1f;
		public float volume = 1f;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = true; }
	}

	public class Sprite : Object { }
	public class Renderer : Component { public bool enabled = true; }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Camera : Behaviour { }
	public class Texture : Object { }
	/// <summary>
	/// isSupported is always true in this stub, while in Unity it depends on the graphics hardware.
	/// </summary>
	public class Shader : Object { public bool isSupported = true; }
	public class Material : Object
	{
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
	}

	public class ParticleSystem : Component
	{
		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public float startSpeed = 5f;
		/// <summary>The bursts the emission module was last given.</summary>
		public Burst[] bursts = new Burst[0];

		public struct MinMaxCurve
		{
			public float constant;
			public static implicit operator MinMaxCurve(float value) { return new MinMaxCurve { constant = value }; }
		}
		public struct MainModule
		{
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) { this.system = system; }
			public MinMaxCurve startSpeed { get { return system.startSpeed; } set { system.startSpeed = value.constant; } }
		}
		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			public void SetBursts(Burst[] bursts) { system.bursts = bursts; }
		}
		public struct Burst
		{
			public float time, repeatInterval;
			public short minCount, maxCount;
			public int cycleCount;
			public Burst(float time, short minCount, short maxCount, int cycleCount, float repeatInterval)
			{
				this.time = time; this.minCount = minCount; this.maxCount = maxCount;
				this.cycleCount = cycleCount; this.repeatInterval = repeatInterval;
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Input
	{
		internal static readonly HashSet<string> down = new HashSet<string>(), wasDown = new HashSet<string>();
		/// <summary>
		/// Always false here, whatever the device, while Unity reports whether the device supports
		/// touch.
		/// </summary>
		public static bool touchSupported { get { return false; } }
		public static bool GetKey(string key) { return down.Contains(key); }
		public static bool GetKeyDown(string key) { return down.Contains(key) && !wasDown.Contains(key); }
		internal static bool GetKeyLastFrame(string key) { return wasDown.Contains(key); }
		/// <summary>The "Jump" button is the Space key.</summary>
		public static bool GetButtonDown(string button) { return button == "Jump" && GetKeyDown("Space"); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary for the run, while Unity saves PlayerPrefs to disk
		/// so they survive a restart.
		/// </summary>
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		public static int GetInt(string key) { object v; return store.TryGetValue(key, out v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { store[key] = value; }
		public static string GetString(string key) { object v; return store.TryGetValue(key, out v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { store[key] = value; }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void DeleteAll() { store.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		/// <summary>
		/// Only sets the flag that Program's loop checks, while Unity closes the running player.
		/// </summary>
		public static void Quit() { Host.quit = true; }
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
		internal object waitingOn;
		internal float resumeAt;
		internal int yieldFrame;
		internal bool done;
		internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine) { this.owner = owner; stack.Push(routine); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	/// <summary>
	/// The required type is ignored here, while Unity also adds the required component when one
	/// with this attribute is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
