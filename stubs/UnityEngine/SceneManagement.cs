// A plain stand-in for the Unity engine, not the engine: scene loads and the UI event system.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>
		/// Destroys every object not given to DontDestroyOnLoad, then raises sceneLoaded.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			foreach(GameObject gameObject in GameObject.all.Where(gameObject => !gameObject.kept).ToArray())
			{
				Object.DestroyImmediate(gameObject);
			}
			sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }

		/// <summary>
		/// Stand-in only: no UI is rebuilt, so the host says whether the pointer is over it.
		/// </summary>
		public bool pointerOverGameObject { get; set; }

		private void OnEnable()
		{
			current = this;
		}

		public bool IsPointerOverGameObject() => pointerOverGameObject;
	}
}
