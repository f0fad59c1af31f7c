// Stand-in for the Unity engine: only the members the scripts call, and a frame loop (Engine.Step).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// Removal is immediate here, while Unity defers destruction until after the current Update
		/// loop.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is Component c) c.gameObject.components.Remove(c);
			else SceneManager.objects.Remove((GameObject)o);
		}
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			// Clones come out active and Untagged whatever the original was, unlike Unity, which
			// copies the active state and tag.
			var clone = new GameObject(original.name + "(Clone)") { components = new() };
			foreach (var c in original.components) {
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour b) b.started = false;
				clone.components.Add(copy);
			}
			clone.transform.position = position;
			return clone;
		}
		public static T[] FindObjectsOfType<T>() => SceneManager.objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object {
		public string name, tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new();
		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}
		public Transform transform => GetComponent<Transform>();
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public void SendMessage(string methodName, object value) => components.ToList().ForEach(c => Engine.Call(c, methodName, value));
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Timer { b = this, routine = routine });
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.timers.Add(new Engine.Timer { b = this, method = methodName, at = Time.time + time, rate = repeatRate });
		public void CancelInvoke() => Engine.timers.RemoveAll(t => t.b == this && t.method != null);
	}

	public static class Engine {
		internal class Timer { public MonoBehaviour b; public string method; public IEnumerator routine; public float at, rate; }
		internal static List<Timer> timers = new();

		public static void Step(float deltaTime) {
			if (!Application.isPlaying) return;
			Time.time += Time.deltaTime = deltaTime;
			// Disabled behaviours still get Start and Update here, unlike Unity, which skips both
			// while enabled is false.
			foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (!b.started) { b.started = true; Call(b, "Start"); }
				Call(b, "Update");
				foreach (var t in timers.Where(t => t.b == b && t.at <= Time.time).ToArray()) {
					if (t.routine != null) Resume(t);
					else { t.at += t.rate; Call(b, t.method); }
				}
			}
		}
		internal static void Resume(Timer t) {
			timers.Remove(t);
			if (t.routine.MoveNext()) timers.Add(t);
			t.at = Time.time + ((t.routine.Current as WaitForSeconds)?.seconds ?? 0);
		}
		internal static void Call(object o, string methodName, params object[] args) =>
			o.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(o, args);
	}

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public void Translate(Vector3 v) => position = new Vector3(position.x + v.x, position.y + v.y, position.z + v.z);
	}
	public struct Vector3 { public float x, y, z; public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z); }
	public struct Vector2 { public float x, y; public Vector2(float x, float y) => (this.x, this.y) = (x, y); public static Vector2 zero => default; }
	public struct Quaternion { public static Quaternion identity => default; }
	public class Rigidbody2D : Component { public Vector2 velocity; }
	public class Collider2D : Behaviour { }
	public class Collision2D { public GameObject gameObject; public Transform transform => gameObject.transform; }
	public class Animator : Behaviour { public string state; public void PlayInFixedTime(string stateName) => state = stateName; }
	public class Texture { }
	public class MovieTexture : Texture { public bool isPlaying; public void Play() => isPlaying = true; }
	public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
	public static class Time { public static float time, deltaTime; }
	public static class Application { public static bool isPlaying = true; public static void Quit() => isPlaying = false; }
}

namespace UnityEngine.UI {
	public class RawImage : Behaviour { public Texture texture; public Texture mainTexture => texture; }
	public class Text : Behaviour { }
}

namespace UnityEngine.SceneManagement {
	public struct Scene { public int buildIndex; }
	public static class SceneManager {
		internal static List<GameObject> objects = new();
		static Scene active;
		public static Scene GetActiveScene() => active;
		/// <summary>
		/// The switch happens at once and keeps no objects, whereas Unity completes LoadScene in
		/// the next frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) => (objects, active.buildIndex) = (new(), sceneBuildIndex);
	}
}
