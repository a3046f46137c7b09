// A plain stand-in for the Unity engine, not the engine: the frame loop, time, screen, input, log,
// 2D physics and attributes. Host is stand-in only: it is what the engine itself does in Unity.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public static void SetLeftButton(bool held)
		{
			Input.pressed |= held && !Input.held;
			Input.held = held;
		}

		/// <summary>
		/// Start once, Update and LateUpdate on every enabled behaviour, the destroys asked for, then
		/// each camera's behaviours get OnRenderImage and OnPostRender.
		/// </summary>
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Input.down = Input.pressed;
			Input.pressed = false;
			Object.DestroyPending();

			foreach(MonoBehaviour behaviour in Running().Where(behaviour => !behaviour.started))
			{
				behaviour.started = true;
				behaviour.Send("Start");
			}
			foreach(MonoBehaviour behaviour in Running())
			{
				behaviour.Send("Update");
			}
			foreach(MonoBehaviour behaviour in Running())
			{
				behaviour.Send("LateUpdate");
			}
			Object.DestroyPending();
			foreach(Camera camera in Object.FindObjectsOfType<Camera>())
			{
				MonoBehaviour[] cameraBehaviours = Running().Where(behaviour => behaviour.gameObject == camera.gameObject).ToArray();
				foreach(MonoBehaviour behaviour in cameraBehaviours)
				{
					behaviour.Send("OnRenderImage", camera.targetTexture, null);
				}
				foreach(MonoBehaviour behaviour in cameraBehaviours)
				{
					behaviour.Send("OnPostRender");
				}
			}
		}

		private static MonoBehaviour[] Running() =>
			Object.FindObjectsOfType<MonoBehaviour>().Where(behaviour => behaviour.awake && behaviour.enabled && behaviour.gameObject.activeSelf).ToArray();
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Input
	{
		internal static bool held;
		internal static bool pressed;
		internal static bool down;

		public static Vector3 mousePosition { get; set; }

		public static bool GetMouseButton(int button) => button == 0 && held;

		/// <summary>
		/// True in the first frame after the press.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
	}

	public static class Debug
	{
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public struct RaycastHit2D
	{
		public Vector2 point { get; set; }
	}

	public static class Physics2D
	{
		/// <summary>
		/// No physics is rebuilt: the hit holds the point it was cast from.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D { point = origin };
	}

	public static class Random
	{
	}

	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public sealed class SerializeField : Attribute
	{
	}

	public sealed class DisallowMultipleComponent : Attribute
	{
	}

	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}
}
