/*
 * Gives each test a fresh start. Reset clears scene objects and the static state that outlives
 * them, Start then loads the scene and runs one frame, and Frames advances the host by fixed
 * steps. Tests run one at a time because they share these statics, Input and Screen.
 */
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a new run of the example starts: statics and objects reset as the engine's
/// domain reload does, then the scene Main and its first frame.
/// </summary>
public static class Game
{
	public static Camera MainCamera => Singleton<NewCamera>.Instance.GetComponent<Camera>();

	public static void Reset(int screenWidth = 1280, int screenHeight = 720)
	{
		// Destroying the object of every Transform removes all scene objects, singletons included,
		// so the next load builds new ones.
		foreach(Transform transform in Object.FindObjectsOfType<Transform>())
		{
			Object.DestroyImmediate(transform.gameObject);
		}
		// NewCamera keeps pending snap, zoom and target options in private statics, so they are
		// nulled here by reflection to stop one test's settings reaching the next test's first
		// frame.
		foreach(string field in new[] { "isPendingSnapToTarget", "isPendingZoomToTarget", "followTargetTransformOption", "panTargetTransformOption" })
		{
			typeof(NewCamera).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
		foreach(string field in new[] { "targetZoom", "currentZoom" })
		{
			// Both zoom values return to DefaultZoom.
			typeof(NewCamera).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, NewCamera.DefaultZoom);
		}

		GameManager.Status.CurrentWeather = Weather.Clear;
		Host.SetLeftButton(false);
		Input.mousePosition = Vector3.zero;
		// The screen size is set before the scene loads, so the first frame already sees it.
		Screen.width = screenWidth;
		Screen.height = screenHeight;
	}

	public static void Start(int screenWidth = 1280, int screenHeight = 720)
	{
		Reset(screenWidth, screenHeight);
		Program.LoadScene("Main");
		Frames(1);
	}

	public static void Frames(int count)
	{
		for(int i = 0; i < count; ++i)
		{
			Host.RunFrame(Program.FrameTime);
		}
	}

	public static void AssertNear(Vector3 expected, Vector3 actual)
	{
		// The tolerance is a straight-line distance of 0.001 world units.
		Xunit.Assert.True(Vector3.Distance(expected, actual) < 0.001f, $"expected {expected}, was {actual}");
	}
}
