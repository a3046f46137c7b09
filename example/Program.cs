using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the Unity engine's part for the scripts. It builds each scene as a scene file
/// would, runs frames and feeds the host's events, one a line from standard input.
/// </summary>
public static class Program
{
	public const float FrameTime = 1f / 60f;

	public static void Main()
	{
		LoadScene("Main");

		string line;
		while((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch(words[0])
				{
					case "screen":
						Screen.width = int.Parse(words[1]);
						Screen.height = int.Parse(words[2]);
						break;
					case "mouse":
						Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
						break;
					case "press":
					case "release":
						Host.SetLeftButton(words[0] == "press");
						break;
					case "frames":
						for(int i = int.Parse(words[1]); i > 0; --i)
						{
							Host.RunFrame(FrameTime);
						}
						PrintState();
						break;
					case "scene":
						LoadScene(words[1]);
						PrintState();
						break;
					default:
						throw new FormatException();
				}
			}
			catch(Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.Error.WriteLine($"skipped, not a host event: {line}");
			}
		}
	}

	/// <summary>
	/// Loads the scene, then builds its objects: the camera, whose serialized fields are set before
	/// it wakes, the game manager with its player, the click arrow and the event system.
	/// </summary>
	public static void LoadScene(string sceneName)
	{
		SceneManager.LoadScene(sceneName);

		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.SetActive(false);
		cameraObject.AddComponent<Camera>();
		NewCamera newCamera = cameraObject.AddComponent<NewCamera>();
		Serialize(newCamera, "renderMaterial", new Material { name = "Render Material" });
		Serialize(newCamera, "scalingMode", 0);
		Serialize(newCamera, "isPixelSnappedMotion", true);

		Type pairType = typeof(NewCamera).GetNestedType("SceneColorPair", BindingFlags.NonPublic);
		Array sceneBgColours = Array.CreateInstance(pairType, 2);
		sceneBgColours.SetValue(ScenePair(pairType, "Cave", new Color(0.1f, 0.1f, 0.2f, 1f)), 0);
		sceneBgColours.SetValue(ScenePair(pairType, "Forest", new Color(0.2f, 0.5f, 0.2f, 1f), Weather.Rain), 1);
		Serialize(newCamera, "sceneBgColours", sceneBgColours);
		cameraObject.SetActive(true);

		Player player = new GameObject("Player").AddComponent<Player>();
		new GameObject("Game Manager").AddComponent<GameManager>().Player = player;

		GameObject arrowObject = new GameObject("Click Arrow");
		arrowObject.AddComponent<SpriteRenderer>().enabled = false;
		arrowObject.AddComponent<Animator>();
		arrowObject.AddComponent<ClicMove>();

		new GameObject("EventSystem").AddComponent<EventSystem>();
	}

	/// <summary>
	/// Sets a field as the engine does from a scene file, private and serialized ones included.
	/// </summary>
	public static void Serialize(object target, string fieldName, object value)
	{
		FieldInfo field = target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		field.SetValue(target, field.FieldType.IsEnum ? Enum.ToObject(field.FieldType, value) : value);
	}

	private static object ScenePair(Type pairType, string sceneName, Color colour, params Weather[] ineligableWeathers)
	{
		object pair = Activator.CreateInstance(pairType);
		Serialize(pair, "SceneName", sceneName);
		Serialize(pair, "Color", colour);
		Serialize(pair, "IneligableWeathers", ineligableWeathers);
		return pair;
	}

	private static void PrintState()
	{
		ClicMove clicMove = Singleton<ClicMove>.Instance;
		Player player = Singleton<GameManager>.Instance.Player;

		Console.WriteLine($"arrow {(clicMove.GetComponent<SpriteRenderer>().enabled ? "shown" : "hidden")}" +
							$" marker {clicMove.NewPosition} player {player.transform.position} moving {player.MouseMovement}" +
							$" camera {NewCamera.GetCameraPosition()} zoom {NewCamera.GetZoomFactor().ToString(CultureInfo.InvariantCulture)}" +
							$" clear {Singleton<NewCamera>.Instance.GetComponent<Camera>().backgroundColor}");
	}
}
