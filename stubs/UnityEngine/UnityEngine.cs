// Plain stand-in for the Unity engine, which can't be had here: only the members that src/, example/
// and tests/ call. It renders nothing; GUI.DrawTexture writes a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a null reference tests false here, while in Unity a destroyed object also tests
		/// false.
		/// </summary>
		public static implicit operator bool(Object o) => (object)o != null;

		public static Object FindObjectOfType(Type type) =>
			GameObject.scene.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new();
		internal readonly List<Component> components = new();
		public readonly Transform transform;

		// A RectTransform among the types stands in for the plain Transform.
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			scene.Add(this);
			foreach (Type type in types)
				components.Add((Component)Activator.CreateInstance(type));
			transform = GetComponent<Transform>();
			if (transform == null)
				components.Add(transform = new Transform());
			components.ForEach(c => c.gameObject = this);
		}

		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// Calls the message, public or private, on each component.
		public void SendMessage(string methodName)
		{
			// A message that no component has is skipped silently here, while Unity's SendMessage
			// by default logs an error when nothing receives it.
			foreach (Component component in components.ToArray())
				component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(component, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component
	{
		public Quaternion rotation = Quaternion.identity;
		public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);
	}

	public class RectTransform : Transform { }

	public class Renderer : Component
	{
		public Material[] materials;
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Color color;
	}

	public class Texture2D : Object { }

	public record struct Color(float r, float g, float b, float a = 1);

	public record struct Vector2(float x, float y)
	{
		public static Vector2 zero => default;
		public static Vector2 up => new(0, 1);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
		N.Vector2 Numeric => new N.Vector2(x, y);
		public static float Distance(Vector2 a, Vector2 b) => N.Vector2.Distance(a.Numeric, b.Numeric);

		public static float Angle(Vector2 from, Vector2 to)
		{
			float lengths = from.Numeric.Length() * to.Numeric.Length();
			return lengths == 0 ? 0 : MathF.Acos(Math.Clamp(N.Vector2.Dot(from.Numeric, to.Numeric) / lengths, -1, 1)) / Mathf.Deg2Rad;
		}
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => default;
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		Quaternion(N.Quaternion q) : this(q.X, q.Y, q.Z, q.W) { }
		N.Quaternion Numeric => new N.Quaternion(x, y, z, w);

		public static Quaternion identity => new(N.Quaternion.Identity);

		public static Quaternion Euler(float x, float y, float z) =>
			new(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
			new(N.Quaternion.Slerp(a.Numeric, b.Numeric, Math.Clamp(t, 0, 1)));

		public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.Numeric * b.Numeric);
	}

	// x and y from the top-left, as GUI space runs.
	public record struct Rect(float x, float y, float width, float height)
	{
		public Vector2 center => new(x + width / 2, y + height / 2);
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString() => $"(x:{x}, y:{y}, width:{width}, height:{height})";
	}

	public struct Matrix4x4
	{
		internal N.Matrix4x4 numeric;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = new() { numeric = N.Matrix4x4.Identity };

		public static void DrawTexture(Rect position, Texture2D image)
		{
			Console.WriteLine($"DrawTexture {image?.name} at {position} turned {MathF.Atan2(matrix.numeric.M12, matrix.numeric.M11) / Mathf.Deg2Rad:0.##} degrees");
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) =>
			GUI.matrix.numeric *= N.Matrix4x4.CreateRotationZ(angle * Mathf.Deg2Rad, new N.Vector3(pivotPoint.x, pivotPoint.y, 0));
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
		public static float Abs(float f) => Math.Abs(f);
		public static bool Approximately(float a, float b) =>
			Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
	}

	public static class Random
	{
		public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable values here; in Unity they are read-only and report the actual
		/// screen size.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public record struct Touch(int fingerId, Vector2 position, TouchPhase phase);

	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new();
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		/// <summary>
		/// An axis that was never set reads 0 here, while Unity throws for an axis name that is not
		/// set up.
		/// </summary>
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(int index)
		{
			// Loading here only empties the object list and records the index, at once; it creates
			// none of the level's objects, as Unity does.
			GameObject.scene.Clear();
			loadedLevel = index;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
