/*
 * Drives the game's camera through the stub engine: each test builds a scene with Game.Start,
 * Game.Reset or Program.LoadScene, calls NewCamera's static API, runs frames with Game.Frames, and
 * checks the main camera, its render texture, its child virtual camera and the quad it draws on.
 * Engine state such as the object list, Screen size, Singleton caches and GameManager.Status is
 * static and shared across tests, and every test opens with Game.Start or Game.Reset before
 * building anything.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CameraTests
{
	/// <summary>
	/// Records where the camera stands while it renders.
	/// </summary>
	private class RenderedPosition : MonoBehaviour
	{
		public Vector3 Position;

		private void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			Position = transform.position;
		}
	}

	[Fact]
	public void StartBuildsTheSceneThatRendersInto1280x720OnTheVirtualCamerasQuad()
	{
		Game.Reset();
		TextWriter standardOutput = Console.Out;
		StringWriter output = new StringWriter();
		// Main reads lines until input ends, so this runs one frame, prints the state once and
		// returns.
		Console.SetIn(new StringReader("frames 1\n"));
		Console.SetOut(output);
		try
		{
			Program.Main();
		}
		finally
		{
			// Restores the console even when Main throws.
			Console.SetOut(standardOutput);
		}

		Camera mainCamera = Game.MainCamera;
		// GetComponentsInChildren lists the object's own components before its children's, so [0]
		// is the main camera and [1] the first child camera.
		Camera virtualCamera = mainCamera.GetComponentsInChildren<Camera>()[1];
		MeshRenderer quad = mainCamera.GetComponentInChildren<MeshRenderer>();
		// The line PrintState writes after "frames 1", with zoom at 1.
		Assert.StartsWith("arrow hidden marker (0.00, 0.00, 0.00) player (0.00, 0.00, 0.00) moving False camera (0.00, 0.00, -6.00) zoom 1", output.ToString());
		Assert.True(mainCamera.orthographic);
		Assert.Equal(3.6f, mainCamera.orthographicSize);
		Assert.Equal("Virtual Camera", virtualCamera.gameObject.name);
		// int.MinValue is 1 << 31, the mask of layer 31 alone, the quad's layer asserted next.
		Assert.Equal(int.MinValue, virtualCamera.cullingMask);
		Assert.Equal(31, quad.gameObject.layer);
		Assert.Null(quad.GetComponent<MeshCollider>());
		Assert.Equal((1280, 720), (mainCamera.targetTexture.width, mainCamera.targetTexture.height));
		Assert.Same(mainCamera.targetTexture, quad.sharedMaterial.mainTexture);
		Assert.Equal(FilterMode.Point, mainCamera.targetTexture.filterMode);
	}

	[Fact]
	public void FirstCameraSurvivesSceneLoadsAndASecondDestroysItself()
	{
		Game.Start();
		NewCamera first = Singleton<NewCamera>.Instance;

		Program.LoadScene("Cave");
		NewCamera.SetZoomFactor(0.5f);
		NewCamera.SetSnapToZoom();
		Game.Frames(1);

		Assert.Same(first, Assert.Single(UnityEngine.Object.FindObjectsOfType<NewCamera>()));
		// 3.6 at zoom 1 divided by the snapped zoom 0.5 gives 7.2.
		Assert.Equal(7.2f, Game.MainCamera.orthographicSize);
	}

	[Fact]
	public void ZoomMovesAtAFifthASecondIntoA2560x1440TextureAndSnapsBack()
	{
		Game.Start();
		MeshRenderer quad = Game.MainCamera.GetComponentInChildren<MeshRenderer>();

		NewCamera.SetZoomFactor(0.5f);
		Game.Frames(60);

		// Sixty frames of 1/60 s make one second, so at a fifth a second the zoom goes from 1 to
		// 0.8; orthographicSize is then 3.6 / 0.8 = 4.5 and the quad's width 12.8 / 0.8 = 16.
		Assert.Equal(0.8f, NewCamera.GetZoomFactor(), 3);
		Assert.Equal(3.6f / 0.8f, Game.MainCamera.orthographicSize, 3);
		Assert.Equal(12.8f / 0.8f, quad.transform.localScale.x, 3);
		// 2560x1440 is 1280x720 divided by 0.5, not by the current 0.8.
		Assert.Equal((2560, 1440), (Game.MainCamera.targetTexture.width, Game.MainCamera.targetTexture.height));
		Assert.Same(Game.MainCamera.targetTexture, quad.sharedMaterial.mainTexture);

		NewCamera.SetZoomFactor(1f);
		NewCamera.SetSnapToZoom();
		Game.Frames(1);

		Assert.Equal(1f, NewCamera.GetZoomFactor());
		Assert.Equal(1280, Game.MainCamera.targetTexture.width);
	}

	[Fact]
	public void ZoomOutsideHalfToOneIsLoggedAndClamped()
	{
		Game.Start();
		TextWriter standardError = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try
		{
			NewCamera.SetZoomFactor(0.1f);
			NewCamera.SetSnapToZoom();
			Game.Frames(1);
			// 0.1 is raised to the lower bound 0.5; below, 2 is cut to the upper bound 1.
			Assert.Equal(0.5f, NewCamera.GetZoomFactor());

			NewCamera.SetZoomFactor(2f);
			NewCamera.SetSnapToZoom();
			Game.Frames(1);
			Assert.Equal(1f, NewCamera.GetZoomFactor());
		}
		finally
		{
			Console.SetError(standardError);
		}

		Assert.Contains("SetZoomFactor(0.1) is outside parameters", log.ToString());
		Assert.Contains("SetZoomFactor(2) is outside parameters", log.ToString());
	}

	[Fact]
	public void PanEasesToItsTargetThenFollowsIt()
	{
		Game.Start();
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(2f, 1f, 0f);

		NewCamera.SetPanTargetTransform(target);
		Game.Frames(1);
		// One eased frame moves x only part of the way from 0 toward 2.
		Assert.InRange(NewCamera.GetCameraPosition().x, 0.01f, 1f);

		Game.Frames(300);
		target.position = new Vector3(5f, -1f, 0f);
		Game.Frames(1);
		// After 300 frames, five seconds, the ease has settled, and one frame after the target
		// moves the camera sits on it instead of easing.
		Game.AssertNear(new Vector3(5f, -1f, -6f), NewCamera.GetCameraPosition());
	}

	[Fact]
	public void SnapToTargetJumpsAndTheClearCallsStop()
	{
		Game.Start();
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(2f, 1f, 0f);

		NewCamera.SetPanTargetTransform(target);
		NewCamera.SetSnapToTarget();
		Game.Frames(1);
		Game.AssertNear(new Vector3(2f, 1f, -6f), NewCamera.GetCameraPosition());

		NewCamera.SetFollowTransform(target);
		NewCamera.SetPanTargetTransform(target);
		NewCamera.SetFollowTransformClear();
		NewCamera.SetPanTargetTransformClear();
		target.position = new Vector3(4f, 3f, 0f);
		Game.Frames(10);
		// Both clears leave the camera at (2, 1) though the target moved to (4, 3).
		Game.AssertNear(new Vector3(2f, 1f, -6f), NewCamera.GetCameraPosition());
	}

	[Fact]
	public void CameraRendersOnTheTexelGridAndComesBackAfterwards()
	{
		Game.Start(1920, 1080);
		// Added to an active object, the behaviour wakes at once, and Host.RunFrame sends it
		// OnRenderImage with the camera object's other behaviours.
		RenderedPosition rendered = Game.MainCamera.gameObject.AddComponent<RenderedPosition>();
		// World height 7.2 over 1080 rows: one texel is about 0.00667 units.
		float texel = 7.2f / 1080f;

		NewCamera.SetCameraPosition(new Vector3(0.3f, 0.2f, 0f));
		Game.Frames(1);

		// A whole number of texels: position over texel rounds to itself.
		Assert.Equal(Math.Round(rendered.Position.x / texel), rendered.Position.x / texel, 3);
		Assert.Equal(Math.Round(rendered.Position.y / texel), rendered.Position.y / texel, 3);
		// The snapped x is at or below 0.3 and at most one texel away.
		Assert.InRange(0.3f - rendered.Position.x, 0f, texel);
		Assert.Equal(-6f, rendered.Position.z);
		// Outside rendering the camera reports the unsnapped position again.
		Game.AssertNear(new Vector3(0.3f, 0.2f, -6f), NewCamera.GetCameraPosition());

		// At 600 rows a texel is 0.012, so a remainder of 0.011 is eased toward, not jumped to.
		Game.Start(1280, 600);
		// 0.035 is two texels, 0.024, plus that remainder.
		NewCamera.SetCameraPosition(new Vector3(0.035f, 0f, 0f));
		Game.Frames(10);
		Game.AssertNear(new Vector3(0.035f, 0f, -6f), NewCamera.GetCameraPosition());
	}

	[Fact]
	public void ACameraObjectThatHasAChildCameraUsesItAsTheVirtualCamera()
	{
		Game.Reset();
		GameObject cameraObject = new GameObject("Main Camera");
		// Inactive first, so NewCamera's Awake waits for SetActive(true), after the child camera
		// is parented and renderMaterial is set.
		cameraObject.SetActive(false);
		cameraObject.AddComponent<Camera>();
		Camera childCamera = new GameObject("Child Camera").AddComponent<Camera>();
		childCamera.transform.SetParent(cameraObject.transform);
		Program.Serialize(cameraObject.AddComponent<NewCamera>(), "renderMaterial", new Material());

		cameraObject.SetActive(true);
		Game.Frames(1);

		Assert.Equal(int.MinValue, childCamera.cullingMask);
		// One unit behind the main camera's z of -6 asserted in the other tests.
		Game.AssertNear(new Vector3(0f, 0f, -7f), childCamera.transform.position);
	}

	[Fact]
	public void AReEnabledCameraStillDrawsOnItsQuad()
	{
		Game.Start();
		MeshRenderer quad = Game.MainCamera.GetComponentInChildren<MeshRenderer>();

		// On an awake, active object this sends OnDisable and then OnEnable.
		Singleton<NewCamera>.Instance.enabled = false;
		Singleton<NewCamera>.Instance.enabled = true;
		Game.Frames(1);

		// Object's overloaded == counts a destroyed material as null, which a plain reference
		// check would not.
		Assert.True(quad.sharedMaterial != null);
		Assert.Same(Game.MainCamera.targetTexture, quad.sharedMaterial.mainTexture);
	}

	[Fact]
	public void ResolutionChangeIsPickedUpAndOnlyScalingModeNoneIsSupported()
	{
		Game.Start(1920, 1080);
		// 1920 is 1.5 times 1280 and 2560 exactly twice; the assertions pair them with Bilinear
		// and Point.
		Assert.Equal(FilterMode.Bilinear, Game.MainCamera.targetTexture.filterMode);

		Screen.width = 2560;
		Screen.height = 1440;
		Game.Frames(1);
		Assert.Equal(FilterMode.Point, Game.MainCamera.targetTexture.filterMode);

		// Program.Serialize turns the int 1 into a value of the field's enum type.
		Program.Serialize(Singleton<NewCamera>.Instance, "scalingMode", 1);
		// The exception comes from the next frame, not from setting the field.
		Assert.Throws<NotImplementedException>(() => Game.Frames(1));
	}

	[Fact]
	public void SceneLoadResetsZoomSnapsToThePanTargetAndSetsTheScenesColour()
	{
		Game.Start();
		Transform target = new GameObject("Target").transform;
		// Kept across LoadScene, so the pan target still exists in the new scene.
		UnityEngine.Object.DontDestroyOnLoad(target.gameObject);
		target.position = new Vector3(3f, 2f, 0f);
		NewCamera.SetZoomFactor(0.5f);
		NewCamera.SetSnapToZoom();
		Game.Frames(1);
		NewCamera.SetPanTargetTransform(target);

		Program.LoadScene("Cave");
		Game.Frames(1);

		Assert.Equal(1f, NewCamera.GetZoomFactor());
		Assert.Equal(1280, Game.MainCamera.targetTexture.width);
		Game.AssertNear(new Vector3(3f, 2f, -6f), NewCamera.GetCameraPosition());
		// The Cave entry that Program.LoadScene serializes into sceneBgColours.
		Assert.Equal(new Color(0.1f, 0.1f, 0.2f, 1f), Game.MainCamera.backgroundColor);
	}

	[Fact]
	public void SceneColourNeedsAMatchingSceneAndAnEligibleWeather()
	{
		Game.Start();
		Color before = Game.MainCamera.backgroundColor;

		// Town has no entry, so the colour stays as it was.
		Program.LoadScene("Town");
		Assert.Equal(before, Game.MainCamera.backgroundColor);

		GameManager.Status.CurrentWeather = Weather.Rain;
		// Forest lists Rain among its ineligible weathers, so rain leaves the colour unchanged and
		// clear weather sets it.
		Program.LoadScene("Forest");
		Assert.Equal(before, Game.MainCamera.backgroundColor);

		GameManager.Status.CurrentWeather = Weather.Clear;
		Program.LoadScene("Forest");
		Assert.Equal(new Color(0.2f, 0.5f, 0.2f, 1f), Game.MainCamera.backgroundColor);
	}

	[Fact]
	public void ScreenPointsMapThroughTheVirtualCameraToTheWorld()
	{
		Game.Start();
		NewCamera.SetCameraPosition(new Vector3(1f, 2f, 0f));
		Game.Frames(1);

		Vector3 centre = NewCamera.ScreenToWorldPoint(new Vector3(640f, 360f, 0f));
		Vector3 corner = NewCamera.ScreenToWorldPoint(new Vector3(0f, 0f, 0f));
		Vector2 hit = NewCamera.ScreenPointToRaycast2D(new Vector3(1280f, 720f, 0f)).point;

		Assert.Equal((1f, 2f), (centre.x, centre.y));
		// At 1280x720 with orthographicSize 3.6 the view is 12.8 by 7.2, so the screen corner (0,
		// 0) lies 6.4 left and 3.6 below the centre.
		Assert.Equal((1f - 6.4f, 2f - 3.6f), (corner.x, corner.y));
		// The stub Physics2D.Raycast returns its origin, so the hit is the world point of the
		// top-right corner.
		Assert.Equal((1f + 6.4f, 2f + 3.6f), (hit.x, hit.y));
	}

	[Fact]
	public void CanvasGetsTheVirtualCameraAndClearColourKeepsItsAlpha()
	{
		Game.Start();
		Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();

		NewCamera.SetCanvasCamera(canvas);
		NewCamera.SetClearColour(new Color(0.5f, 0.5f, 0.5f, 0.25f));
		NewCamera.SetClearColour(0.1f, 0.2f, 0.3f);

		Assert.Equal("Virtual Camera", canvas.worldCamera.gameObject.name);
		// The three-float overload keeps the alpha 0.25 set by the call before it.
		Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 0.25f), Game.MainCamera.backgroundColor);
	}
}
