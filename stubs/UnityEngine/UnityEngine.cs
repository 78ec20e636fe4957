// Stand-in for the Unity engine (a host that is not rebuilt here): only what the project calls,
// and the engine's own part (components on a GameObject, messages sent by name, the frame's Time.deltaTime).
// It makes no sound: an AudioSource plays from Play() until Stop(), and no clip ends by itself.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		List<Component> m_listComponents = new List<Component>();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			m_listComponents.Add(component);
			return component;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component component in m_listComponents)
			{
				if (component is T typed)
				{
					list.Add(typed);
				}
			}
			return list.ToArray();
		}

		//llama al metodo de ese nombre, publico o privado, en cada componente que lo tenga
		public void SendMessage(string methodName)
		{
			foreach (Component component in m_listComponents.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				// A missing receiver is ignored here; Unity by default logs an error.
				method?.Invoke(component, null);
			}
		}
	}

	public class Component
	{
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component
	{
	}

	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		/// <summary>
		/// Volume is unclamped here; Unity keeps it within 0 to 1.
		/// </summary>
		public float volume = 1.0f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public static class Time
	{
		//lo pone el host en cada frame
		public static float deltaTime;
	}

	public static class Mathf
	{
		public const float Epsilon = float.Epsilon;

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) {}
	}

	public class SpaceAttribute : Attribute
	{
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) {}
	}
}
