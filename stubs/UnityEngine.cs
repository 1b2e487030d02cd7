// Stand-in for the Unity engine: not Unity, only the types and members that the game's scripts call,
// and Engine.Frame, which calls the scripts frame by frame as Unity does. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
	public static readonly Vector3 zero = new Vector3(0, 0), one = new Vector3(1, 1, 1), up = new Vector3(0, 1), down = new Vector3(0, -1), left = new Vector3(-1, 0), right = new Vector3(1, 0);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
	public override string ToString() => $"({x}, {y}, {z})";
}

public struct Quaternion {
	public static readonly Quaternion identity;
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static readonly Color white = new Color(1, 1, 1);
}

public static class Time { public static float deltaTime, time; public static int frameCount; }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public static class Random { static System.Random random = new System.Random(); public static int Range(int min, int max) => random.Next(min, max); }
/// <summary>
/// Only "Default" is resolved here; Unity also maps its other built-in and project layers to their
/// indices rather than -1.
/// </summary>
public static class LayerMask { public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : -1; }
public class UnityException : Exception { }
public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
public class Collision2D { }
public class AudioClip : Object { }
public class AudioSource : Component { public void PlayOneShot(AudioClip clip) => Debug.Log("Sound: " + clip.name); }
public class TextMesh : Component { public string text; public Color color = Color.white; }

public static class PlayerPrefs {
	static Dictionary<string, int> ints = new Dictionary<string, int>();
	/// <summary>
	/// Values live in memory and are lost when the process ends; Unity's PlayerPrefs persist them
	/// between runs.
	/// </summary>
	public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
	public static void SetInt(string key, int value) => ints[key] = value;
	public static void DeleteAll() => ints.Clear();
}

public static class Application {
	/// <summary>
	/// Null until LoadLevel is called; in Unity it names the scene that is open.
	/// </summary>
	public static string loadedLevelName;
	// No scene is loaded: the screen's name is kept, and every object not kept by DontDestroyOnLoad goes.
	public static void LoadLevel(string name) {
		loadedLevelName = name;
		Debug.Log("Screen loaded: " + name);
		foreach (GameObject o in Engine.objects.Where(o => o.transform.parent == null && !o.kept)) Object.Destroy(o);
	}
}

public class Object {
	public string name;
	internal virtual Object Clone(Dictionary<Object, Object> map) => map[this] = (Object)MemberwiseClone();
	// The object and its children leave the scene at the end of the frame.
	public static void Destroy(Object obj) => ((GameObject)obj).destroyed = true;
	public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	// Copies the object with its children and components; references inside it point at the copy's own parts.
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		var map = new Dictionary<Object, Object>();
		GameObject copy = Copy((GameObject)original, map);
		foreach (Object o in map.Values)
			for (Type t = o.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(o) is Object v && map.TryGetValue(v, out Object mine)) f.SetValue(o, mine);
		copy.transform.position = position;
		return copy;
	}
	static GameObject Copy(GameObject original, Dictionary<Object, Object> map) {
		var copy = (GameObject)original.Clone(map);
		copy.components = original.components.Select(c => (Component)c.Clone(map)).ToList();
		copy.transform = (Transform)map[original.transform];
		copy.transform.children = original.transform.children.Select(c => Copy(c.gameObject, map).transform).ToList();
		Engine.objects.Add(copy);
		return copy;
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public bool activeSelf = true;
	public Transform transform;
	internal bool kept, destroyed;
	internal List<Component> components = new List<Component>();
	public GameObject(string name = "GameObject", params Type[] components) {
		this.name = name;
		transform = AddComponent<Transform>();
		foreach (Type t in components) AddComponent(t);
		Engine.objects.Add(this);
	}
	public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	internal bool gone => destroyed || transform.parent != null && transform.parent.gameObject.gone;
	public Collider collider => GetComponent<Collider>();
	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public Component AddComponent(Type type) {
		var c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		return c;
	}
	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
	public T GetComponentInChildren<T>() where T : Component => tree.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	internal IEnumerable<GameObject> tree => transform.children.SelectMany(c => c.gameObject.tree).Prepend(this);
	// Deactivating ends the coroutines of the object and its children.
	public void SetActive(bool value) {
		activeSelf = value;
		if (!value) foreach (MonoBehaviour b in tree.SelectMany(o => o.GetComponents<MonoBehaviour>())) b.StopAllCoroutines();
	}
	/// <summary>
	/// Only whole names match here; Unity also accepts a path with slashes through the hierarchy.
	/// </summary>
	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	/// <summary>
	/// A tag that is not defined gives null in this stub, unlike Unity, which throws a
	/// UnityException.
	/// </summary>
	public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
}

public class Component : Object {
	public GameObject gameObject;
	public bool enabled = true;
	public Transform transform => gameObject.transform;
	public Collider collider => gameObject.collider;
	public Collider2D collider2D => GetComponent<Collider2D>();
	public AudioSource audio => GetComponent<AudioSource>();
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	public T[] GetComponents<T>() where T : Component => gameObject.GetComponents<T>();
	public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
}

// No rotation or scale reaches the children: a child's position is its parent's plus its own.
public class Transform : Component {
	Transform up;
	internal List<Transform> children = new List<Transform>();
	public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
	public Vector3 position {
		get => up == null ? localPosition : up.position + localPosition;
		set => localPosition = up == null ? value : value - up.position;
	}
	public Transform parent {
		get => up;
		set { Vector3 p = position; up?.children.Remove(this); up = value; value?.children.Add(this); position = p; }
	}
	public Transform root => up == null ? this : up.root;
	public void Translate(Vector3 translation) => position += translation;
}

public class MonoBehaviour : Component {
	internal bool started;
	Dictionary<IEnumerator, (int frame, float wake)> routines = new Dictionary<IEnumerator, (int, float)>();
	internal override Object Clone(Dictionary<Object, Object> map) {
		var copy = (MonoBehaviour)base.Clone(map);
		copy.started = false;
		copy.routines = new Dictionary<IEnumerator, (int, float)>();
		return copy;
	}
	// Runs to the first yield at once; WaitForSeconds resumes after its seconds, anything else in the next frame.
	public void StartCoroutine(IEnumerator routine) {
		if (routine.MoveNext()) routines[routine] = (Time.frameCount, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0));
		else routines.Remove(routine);
	}
	public void StopAllCoroutines() => routines.Clear();
	internal void Resume() {
		foreach (var r in routines.ToArray())
			if (routines.ContainsKey(r.Key) && r.Value.frame < Time.frameCount && r.Value.wake <= Time.time + 1e-4f) StartCoroutine(r.Key);
	}
	internal void Send(string message, params object[] args) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

// A box of size by offset from its object's position, on the Default layer; z is left out.
public abstract class Box : Component {
	public Vector2 size, offset;
	Vector3 centre => transform.position + offset;
	internal bool Overlaps(Box other) {
		Vector3 d = centre - other.centre;
		return (this is Collider2D) == (other is Collider2D) && transform.root != other.transform.root
			&& Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y;
	}
	// Where along from-to the segment first touches the box (0 to 1), or null.
	internal float? Cross(Vector2 from, Vector2 to) {
		float t0 = 0, t1 = 1;
		float[] s = { from.x, from.y }, d = { to.x - from.x, to.y - from.y }, lo = { centre.x - size.x / 2, centre.y - size.y / 2 }, hi = { lo[0] + size.x, lo[1] + size.y };
		for (int i = 0; i < 2; i++) {
			if (d[i] == 0) { if (s[i] < lo[i] || s[i] > hi[i]) return null; continue; }
			float a = (lo[i] - s[i]) / d[i], b = (hi[i] - s[i]) / d[i];
			t0 = Math.Max(t0, Math.Min(a, b));
			t1 = Math.Min(t1, Math.Max(a, b));
		}
		return t0 <= t1 ? t0 : null;
	}
	internal void Enter(Box other) {
		// Every overlapping pair is messaged here; Unity sends trigger messages only when one
		// collider is a trigger and a rigidbody is involved.
		foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) b.Send(other is Collider2D ? "OnTriggerEnter2D" : "OnTriggerEnter", other);
	}
}
public class Collider : Box { }
public class BoxCollider : Collider { }
public class Collider2D : Box { }
public class BoxCollider2D : Collider2D { }

public struct RaycastHit2D {
	public Collider2D collider;
	public float fraction;
	public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public static class Physics2D {
	// The nearest enabled 2D box that the segment touches; every object is on layer 0.
	public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) {
		var hit = new RaycastHit2D { fraction = 2 };
		if ((layerMask & 1) != 0)
			foreach (Collider2D c in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled))
				if (c.Cross(start, end) is float t && t < hit.fraction) hit = new RaycastHit2D { collider = c, fraction = t };
		return hit;
	}
}

public static class Social {
	public static ISocialPlatform Active;
	public static ILocalUser localUser => Active.localUser;
	public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);
	public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
	public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
	public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
}

// The engine's own part: the scene's objects and the frame call.
public static class Engine {
	public static List<GameObject> objects = new List<GameObject>();
	static HashSet<(Box, Box)> touching = new HashSet<(Box, Box)>();

	public static void Reset() {
		objects.Clear();
		touching.Clear();
		Time.time = 0;
		Application.loadedLevelName = null;
		PlayerPrefs.DeleteAll();
		Social.Active = null;
	}

	// A prefab: kept out of the scene, so that only its clones play.
	public static void Asset(GameObject prefab) => objects.RemoveAll(o => prefab.tree.Contains(o));

	// Start for new behaviours, trigger messages, Update, coroutines, then what was destroyed goes.
	public static void Frame(float deltaTime) {
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		Time.frameCount++;
		GameObject[] live = objects.ToArray();
		IEnumerable<MonoBehaviour> behaviours = from o in live where o.activeInHierarchy from b in o.GetComponents<MonoBehaviour>() where b.enabled select b;
		foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) { b.started = true; b.Send("Start"); }
		Box[] boxes = live.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Box>()).Where(c => c.enabled).ToArray();
		var now = new HashSet<(Box, Box)>();
		for (int i = 0; i < boxes.Length; i++)
			for (int j = i + 1; j < boxes.Length; j++)
				if (boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
		foreach (var (a, b) in now.Except(touching).ToArray())
			if (a.enabled && b.enabled) { a.Enter(b); b.Enter(a); }
		touching = now;
		foreach (MonoBehaviour b in behaviours.Where(b => b.started)) b.Send("Update");
		foreach (MonoBehaviour b in behaviours) b.Resume();
		objects.RemoveAll(o => o.gone);
	}

	public static void Run(float seconds, float deltaTime = 0.02f) {
		for (int i = (int)MathF.Round(seconds / deltaTime); i > 0; i--) Frame(deltaTime);
	}
}
}

namespace UnityEngine.SocialPlatforms {
public interface ISocialPlatform {
	ILocalUser localUser { get; }
	void LoadAchievements(Action<IAchievement[]> callback);
	void ReportProgress(string achievementID, double progress, Action<bool> callback);
	void ReportScore(long score, string board, Action<bool> callback);
	void ShowAchievementsUI();
}
public interface ILocalUser { bool authenticated { get; } void Authenticate(Action<bool> callback); }
public interface IAchievement { string id { get; } double percentCompleted { get; } }
}
