// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): a plain scene of objects and
// components with the members that src/ calls, so that a host (example/, tests/) can build a
// scene and send it Start and Update. It renders nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// True for any non-null reference, even after Destroy, unlike Unity, where a destroyed
		/// object converts to false.
		/// </summary>
		public static implicit operator bool(Object target)
		{
			return target != null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}

		/// <summary>
		/// Takes effect at once and only for a GameObject, not its children; Unity defers
		/// destruction to the end of the frame, destroys children too and also accepts a component.
		/// </summary>
		public static void Destroy(Object target)
		{
			GameObject gameObject = target as GameObject;
			if (gameObject != null && GameObject.scene.Remove(gameObject))
			{
				gameObject.SendMessage("OnDestroy");
			}
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new List<GameObject>();
		List<Component> components = new List<Component>();
		public string tag;
		public Transform transform;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// Calls the named method, public or not, on each component that has it.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(component, null);
				}
			}
		}

		public static GameObject Find(string name)
		{
			return scene.Find(gameObject => gameObject.activeSelf && gameObject.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return scene.Find(gameObject => gameObject.activeSelf && gameObject.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return scene.FindAll(gameObject => gameObject.activeSelf && gameObject.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			// Does not leave the old parent's child list and throws on null, unlike Unity, where
			// null detaches.
			set
			{
				parentTransform = value;
				value.children.Add(this);
			}
		}

		public Transform FindChild(string name)
		{
			return children.Find(child => child.name == name);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Renderer : Behaviour
	{
	}

	public class Canvas : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		public bool isOrthoGraphic;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public struct Vector3
	{
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static bool operator ==(Vector3 a, Vector3 b)
		{
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Vector3 && this == (Vector3)other;
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		}
	}

	public struct Rect
	{
		/// <summary>
		/// The arguments are ignored here, unlike Unity's Rect, which stores them.
		/// </summary>
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return a + (b - a) * t;
		}

		public static float InverseLerp(float a, float b, float value)
		{
			if (a == b)
			{
				return 0f;
			}
			return Math.Clamp((value - a) / (b - a), 0f, 1f);
		}
	}

	public static class GUI
	{
		/// <summary>
		/// Prints the text to the console and ignores the position, instead of drawing it.
		/// </summary>
		public static void Label(Rect position, string text)
		{
			Console.WriteLine(text);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Screen
	{
		public static int width = 1024;
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool quitCalled;

		public static void Quit()
		{
			quitCalled = true;
		}
	}

	/// <summary>
	/// The host sets the key pressed (keyDown) or released (keyUp) in this frame, and clears it after.
	/// </summary>
	public static class Input
	{
		public static string keyDown;
		public static string keyUp;

		public static bool GetKeyDown(string name)
		{
			return name == keyDown;
		}

		public static bool GetKeyUp(string name)
		{
			return name == keyUp;
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
