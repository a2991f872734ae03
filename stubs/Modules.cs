// Stand-in for the Unity engine (Unity is not rebuilt): its maths, time, physics, audio, GUI, saved
// settings, UI, scene and navigation classes, with only the members that the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);

		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		/// <summary>Z, then X, then Y degrees, as Unity turns.</summary>
		public static Quaternion Euler(Vector3 euler) => Axis(euler.y, 0, 1, 0) * Axis(euler.x, 1, 0, 0) * Axis(euler.z, 0, 0, 1);

		static Quaternion Axis(float degrees, float x, float y, float z) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(half));
		}

		/// <summary>Faces forward with world up; a zero vector gives identity.</summary>
		public static Quaternion LookRotation(Vector3 forward) {
			if (forward.magnitude < 1e-5f) return identity;
			Vector3 f = forward.normalized;
			return Euler(new Vector3((float)(-Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) {
				dot = -dot;
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			double angle = Math.Acos(Math.Min(dot, 1)), s = Math.Sin(angle);
			float wa = s < 1e-4 ? 1 - t : (float)(Math.Sin((1 - t) * angle) / s);
			float wb = s < 1e-4 ? t : (float)(Math.Sin(t * angle) / s);
			return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		}

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;

		public static float Round(float f) => (float)Math.Round(f);
	}

	/// <summary>time and deltaTime are scaled by timeScale; unscaledDeltaTime is not.</summary>
	public static class Time {
		public static float time, deltaTime, unscaledDeltaTime, timeScale = 1;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Screen {
		public static int width, height;
	}

	public static class Application {
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

		public static void Quit() {
			Console.WriteLine("Quit");
			Engine.quit = true;
		}
	}

	/// <summary>
	/// Keeps its keys in a key=value text file in the working folder, as Unity keeps them between runs.
	/// </summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> keys;

		static Dictionary<string, string> Keys => keys ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static string GetString(string key) => Keys.TryGetValue(key, out string value) ? value : "";
		public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
		public static void SetInt(string key, int value) => SetString(key, "" + value);

		public static void SetString(string key, string value) {
			Keys[key] = value;
			File.WriteAllLines(file, Keys.Select(k => k.Key + "=" + k.Value));
		}

		public static void DeleteAll() {
			Keys.Clear();
			File.Delete(file);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Console.WriteLine($"PlayClipAtPoint {clip.name} at {position} volume {volume}");
	}

	/// <summary>Records the clip that plays.</summary>
	public class Animation : Behaviour {
		public string playing;

		/// <summary>
		/// Only records the name; nothing plays or blends, unlike Unity, which fades to the clip
		/// over fadeLength.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) => playing = animation;
	}

	/// <summary>A sphere of radius round its object's position.</summary>
	public class Collider : Component {
		public float radius = 0.5f;
	}

	public class CharacterController : Collider {
		/// <summary>
		/// Adds the motion to the position with no collision or sliding, unlike Unity's
		/// CharacterController, which stops at colliders.
		/// </summary>
		public void Move(Vector3 motion) => transform.position += motion;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public struct Ray { }

	public static class Physics {
		/// <summary>Hits the nearest live collider that the ray enters.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			direction = direction.normalized;
			foreach (Collider c in Engine.Live().SelectMany(o => o.GetComponents<Collider>())) {
				Vector3 l = c.transform.position - origin;
				float along = Vector3.Dot(l, direction);
				float enter = along - (float)Math.Sqrt(c.radius * c.radius - Vector3.Dot(l, l) + along * along);
				if (enter >= 0 && enter <= maxDistance) {
					maxDistance = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public class Texture2D : Object {
		public int width, height;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
	}

	public enum ScaleMode { ScaleToFit }

	/// <summary>Records the rect drawn in the frame.</summary>
	public static class GUI {
		public static Rect? drawn;

		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode) => drawn = position;
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement {
	/// <summary>A load takes effect at the end of the frame.</summary>
	public static class SceneManager {
		/// <summary>
		/// A name that is not registered gives index −1, so nothing loads and nothing is reported,
		/// unlike Unity, which logs an error.
		/// </summary>
		public static void LoadScene(string sceneName) => Engine.next = Engine.scenes.FindIndex(s => s.name == sceneName);
		public static void LoadScene(int sceneBuildIndex) => Engine.next = sceneBuildIndex;
	}
}

namespace UnityEngine.AI {
	/// <summary>
	/// Moves straight toward its destination (there is no navigation mesh) until within
	/// stoppingDistance of it.
	/// </summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f, stoppingDistance;
		/// <summary>
		/// A plain field the agent never sets, so it stays zero unless assigned, unlike Unity,
		/// where it reports the agent's motion.
		/// </summary>
		public Vector3 velocity;
		Vector3? destination;
		bool stopped;

		public float remainingDistance => destination == null ? 0 : Vector3.Distance(transform.position, destination.Value);

		/// <summary>
		/// Always returns true, unlike Unity, which returns false when the destination cannot be
		/// requested.
		/// </summary>
		public bool SetDestination(Vector3 target) {
			destination = target;
			return true;
		}

		public void Stop() => stopped = true;
		public void Resume() => stopped = false;

		void Update() {
			if (stopped || remainingDistance <= stoppingDistance) return;
			transform.position += (destination.Value - transform.position).normalized * Math.Min(speed * Time.deltaTime, remainingDistance);
		}
	}
}
