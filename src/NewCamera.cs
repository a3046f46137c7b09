/*
 * Renders the scene with an orthographic camera into a fixed 1280x720 render texture and shows it
 * on a quad seen by a child virtual camera, which alone draws to the screen, so world scale stays
 * fixed whatever the window size. Each LateUpdate eases the zoom or reacts to a resolution change.
 * It then pans toward, snaps to or follows a target transform, and snaps the position to the
 * screen-pixel grid; the fraction removed is restored in OnPostRender. Camera references, zoom and
 * target state are static, so the static control methods act on the instance that last ran
 * OnEnable. On each scene load, zoom resets, a snap is requested and the background colour is
 * picked by scene name and weather.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

[DisallowMultipleComponent]
[RequireComponent(typeof(Camera))]
public sealed class NewCamera : MonoBehaviour
{
	#region Constants

	/// <summary>
	/// Target pixels per world unit: 720 / 200 gives an orthographic size of 3.6, so the view is
	/// 7.2 units tall at zoom 1.
	/// </summary>
	private const int VerticalPxToOrthoSize = 200;
	/// <summary>
	/// The virtual camera's culling mask int.MinValue has only bit 31 set, so it sees nothing but
	/// the quad placed on this layer.
	/// </summary>
	private const int VirtualCameraLayer = 31;
	/// <summary>
	/// Every LateUpdate forces the main camera's z to this value, overriding any z from follow, pan
	/// or SetCameraPosition.
	/// </summary>
	private const float ZDistConstant = -6f;

	/// <summary>
	/// Sizes the zoom render texture: 1280/0.5 by 720/0.5 gives 2560x1440, big enough for the
	/// widest view SetZoomFactor allows.
	/// </summary>
	public const float LowerZoomLimit = 0.5f;
	public const float DefaultZoom = 1f;
	public const float UpperZoomLimit = 1f;
	/// <summary>
	/// Zoom change per second used by Mathf.MoveTowards in LateUpdate; going from 1 to 0.5 takes
	/// 2.5 seconds.
	/// </summary>
	private const float DefaultZoomSpeedFactor = 0.2f;

	#endregion

	#region Vectors

	private static readonly Vector3 CameraSpacingDifference = Vector3.back * 10f;
	private static readonly Vector2 TargetResolution = new Vector2(1280f, 720f);
	private static readonly Rect FullscreenRect = new Rect(0f, 0f, 1f, 1f);
	/// <summary>
	/// 12.8 by 7.2 units, matching the 7.2-unit view height at zoom 1 and a 16:9 width, so the quad
	/// fills the virtual camera's view.
	/// </summary>
	private static readonly Vector3 VirtualQuadLocalScale =
		new Vector3(TargetResolution.x / 100f, TargetResolution.y / 100f, 0f);

	#endregion
	#region Camera Fields

	private static Vector2Int lastResolution = new Vector2Int(0, 0);
	private float targetOrthoSize = 0f;
	/// <summary>
	/// World size of one screen pixel, used to snap the camera and to decide when a pan has
	/// arrived; e.g. 7.2 / 720 = 0.01 in a 720-pixel-high window.
	/// </summary>
	private float texelSizeInWorldX = 0f;
	private float texelSizeInWorldY = 0f;

	private static float targetZoom = DefaultZoom;
	private static float currentZoom = DefaultZoom;
	private static float zoomSpeedFactor = DefaultZoomSpeedFactor;

	private Vector3 tempPosition;
	private Vector3 tempVelocity;

	private static Camera cachedCamera = null;
	private static Camera virtualCamera = null;
	private static Transform cachedTransform = null;
	private static Transform virtualTransform = null;
	/// <summary>
	/// The pan target takes priority over the follow target in LateUpdate; a pan that arrives hands
	/// its transform over to follow.
	/// </summary>
	private static Transform followTargetTransformOption = null;
	private static Transform panTargetTransformOption = null;
	private static bool isPendingSnapToTarget = false;
	private static bool isPendingZoomToTarget = false;
	private Transform virtualQuadTransform;

	private RenderTexture renderTexture = null;
	private RenderTexture zoomTempRenderTexture = null;

	/// <summary>
	/// Fraction removed before rendering for pixel snapping and added back in OnPostRender, so the
	/// camera keeps its unsnapped position between frames.
	/// </summary>
	private Vector3 postRenderDelta = Vector3.zero;

	[Header("Resources")]
	[SerializeField]
	private Material renderMaterial;

	[Header("Feature Flags")]
	[SerializeField]
	private ScalingMode scalingMode;
	private ScalingMode lastScalingMode;
	[SerializeField]
	private bool isPixelSnappedMotion = true;

	private enum ScalingMode
	{
		None,
		Letterbox,
		Extend
	}

	#endregion

	#region Serialized Options

	[Header("Scene Settings")]
	[SerializeField]
	private SceneColorPair[] sceneBgColours;

	#region SerializedClasses

	[Serializable]
	private class SceneColorPair
	{
		public string SceneName = string.Empty;
		public Color Color = new Color(0f, 0f, 0f, 5f/256f); //5f/256f makes it readable in inspector and near-black
		public Weather[] IneligableWeathers = new Weather[0];
	}

	#endregion

	#endregion

	#region Unity Lifecycle Members

	private void Awake()
    {
        // Any second camera destroys itself on load, so only the first survives across scenes; it is
        // disabled first, so its OnEnable never takes over the static references.
        if (FindObjectsOfType<NewCamera>().Length > 1) //Clean up extraneous cameras,then persist only one.
        {
            enabled = false;
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }
	
	private void OnEnable()
	{
		// Static references point at whichever instance enabled last.
		cachedCamera = GetComponent<Camera>();
		cachedTransform = cachedCamera.transform;

		cachedCamera.orthographic = true;
		cachedCamera.orthographicSize = TargetResolution.y / VerticalPxToOrthoSize;
		cachedCamera.nearClipPlane = 0;
		cachedCamera.farClipPlane = 1000;
		cachedCamera.allowHDR = false;
		cachedCamera.allowMSAA = false;
		cachedCamera.allowDynamicResolution = false;
		cachedCamera.clearFlags = CameraClearFlags.SolidColor;
		cachedCamera.backgroundColor = Color.magenta;
		cachedCamera.targetTexture = null;

		// Reuses an existing child camera if there is one.
		virtualCamera = cachedTransform.GetComponentsInChildren<Camera>().FirstOrDefault((Camera cam) => (cam.transform != cachedTransform));

		if(virtualCamera == null)
		{
			GameObject virtualCameraObject = new GameObject("Virtual Camera");
			virtualCamera = virtualCameraObject.AddComponent<Camera>();
			virtualCamera.transform.SetParent(cachedTransform);
		}
		virtualTransform = virtualCamera.transform;

		// Copies the main camera's settings, then overrides what the virtual camera needs: no
		// target texture so it draws to the screen, only the quad layer, and a clip range of 0 to
		// 1.
		virtualCamera.CopyFrom(cachedCamera);

		virtualCamera.targetTexture = null;

		virtualCamera.useOcclusionCulling = false;
		virtualCamera.cullingMask = int.MinValue;
		virtualCamera.nearClipPlane = 0;
		virtualCamera.farClipPlane = 1;
		virtualCamera.orthographicSize = TargetResolution.y / VerticalPxToOrthoSize;

		virtualTransform.position = CameraSpacingDifference;
		
		// The quad is built only when no MeshRenderer exists among the children; it sits at the
		// virtual camera's origin and shows the main camera's texture through renderMaterial.
		if(cachedTransform.GetComponentInChildren<MeshRenderer>() == null)
		{
			#region Quad Creation and Initialization

			GameObject virtualQuadObject = GameObject.CreatePrimitive(PrimitiveType.Quad);
			virtualQuadObject.layer = VirtualCameraLayer;

			virtualQuadTransform = virtualQuadObject.transform;
			virtualQuadTransform.SetParent(virtualCamera.transform);
			virtualQuadTransform.localPosition = Vector3.zero;
			virtualQuadTransform.localScale = VirtualQuadLocalScale;

			// Removes the collider CreatePrimitive adds, so the quad takes no part in physics.
			DestroyImmediate(virtualQuadObject.GetComponent<MeshCollider>());

			MeshRenderer virtualQuadRenderer = virtualQuadObject.GetComponent<MeshRenderer>();

			virtualQuadRenderer.lightProbeUsage = LightProbeUsage.Off;
			virtualQuadRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
			virtualQuadRenderer.shadowCastingMode = ShadowCastingMode.Off;
			virtualQuadRenderer.receiveShadows = false;
			virtualQuadRenderer.motionVectorGenerationMode = MotionVectorGenerationMode.ForceNoMotion;
			virtualQuadRenderer.allowOcclusionWhenDynamic = false;

			#endregion
		}

		// Set on every enable, as OnDisable destroys the quad's own material.
		virtualQuadTransform.GetComponent<MeshRenderer>().sharedMaterial = renderMaterial;

		SceneManager.sceneLoaded += OnLevelWasLoadedEvent;

		// Records the screen size, sets orthographic and texel sizes, and creates the render
		// texture through SetZoom.
		OnResolutionChange();
	}

	private void OnDisable()
	{
		if(renderTexture != null)
		{
			renderTexture.Release();
			if(zoomTempRenderTexture != null)
			{
				RenderTexture.ReleaseTemporary(zoomTempRenderTexture);
				zoomTempRenderTexture = null;
			}

			// Renderer.material returns the renderer's own material instance, so this destroys
			// that instance, not the renderMaterial asset.
			Destroy(virtualQuadTransform.GetComponent<MeshRenderer>().material);

			SceneManager.sceneLoaded -= OnLevelWasLoadedEvent;
		}
	}

	private void OnDestroy()
	{
		Destroy(renderTexture);
	}

	private void LateUpdate()
	{
		// Only one of zoom easing, resolution handling or size correction runs per frame, in that
		// priority; a resolution change during a zoom waits until the zoom settles.
		if(Math.Abs(currentZoom - targetZoom) > Mathf.Epsilon)
		{
			// SetSnapToZoom's request is consumed only while the zoom differs from its target;
			// otherwise it stays pending.
			if(isPendingZoomToTarget)
			{
				currentZoom = targetZoom;
				isPendingZoomToTarget = false;
			}
			else
			{
				currentZoom = Mathf.MoveTowards(currentZoom, targetZoom, Time.deltaTime * zoomSpeedFactor);
			}

			SetZoom(currentZoom);
		}
		else if(HasResolutionChanged() || lastScalingMode != scalingMode)
		{
			OnResolutionChange();
		}
		else if(GetZoom(currentZoom) != cachedCamera.orthographicSize) //Make sure zoom is correct after potential external interference
		{
			SetZoom(currentZoom);
		}

		if(panTargetTransformOption != null)
		{
			// A snap jumps straight to the pan target and clears it without making it the follow
			// target.
			if(isPendingSnapToTarget)
			{
				tempPosition = panTargetTransformOption.position;
				cachedTransform.position = tempPosition;
				panTargetTransformOption = null;
				isPendingSnapToTarget = false;
			}
			else
			{
				// Eases with a smoothing time of 0.5 seconds; once within one texel on both x and
				// y, the pan target becomes the follow target.
				tempPosition = Vector3.SmoothDamp(cachedTransform.position, panTargetTransformOption.position, ref tempVelocity, 0.5f);
				cachedTransform.position = tempPosition;

				if(Mathf.Abs(tempPosition.x - panTargetTransformOption.position.x) <= texelSizeInWorldX)
				{
					if(Mathf.Abs(tempPosition.y - panTargetTransformOption.position.y) <= texelSizeInWorldY)
					{
						followTargetTransformOption = panTargetTransformOption;
						panTargetTransformOption = null;
					}
				}
			}
		}
		else if(followTargetTransformOption != null)
		{
			// Follow copies the target's position exactly, including z, which the code below
			// replaces.
			tempPosition = followTargetTransformOption.position;
			cachedTransform.position = tempPosition;
		}
		

		if(isPixelSnappedMotion)
		{
			tempPosition = cachedTransform.position;

			// C# % keeps the dividend's sign: x = 1.237 with texel 0.01 gives 0.007 and a snapped
			// 1.23, while x = -1.237 gives -0.007 and -1.23.
			postRenderDelta.x = tempPosition.x % texelSizeInWorldX;
			postRenderDelta.y = tempPosition.y % texelSizeInWorldY;

			tempPosition.x -= postRenderDelta.x;
			tempPosition.y -= postRenderDelta.y;

			// Gives the current position the same fixed z as the snapped point, so any difference
			// compared below lies in x and y.
			cachedTransform.position = new Vector3(cachedTransform.position.x, cachedTransform.position.y, ZDistConstant);
			tempPosition.z = ZDistConstant;

			if(cachedTransform.position.IsApproximately(tempPosition, 0.01f))
			{
				cachedTransform.position = tempPosition;
			}
			else
			{
				// When the gap is larger than 0.01, the camera eases toward the snapped point
				// instead of jumping, and only the part it moved is added back after rendering.
				cachedTransform.position = Vector3.Slerp(cachedTransform.position, tempPosition, Time.fixedDeltaTime / 2f);
				// Chosen so that after OnPostRender the camera returns to its unsnapped position:
				// snapped point plus original fraction, minus where the Slerp left it.
				postRenderDelta = tempPosition + postRenderDelta - cachedTransform.position;
			}

			// Keeps the virtual camera one unit behind the main camera and aligned on x and y, so
			// screen-to-world conversions through it match the main camera's view.
			virtualTransform.localPosition = Vector3.back;
		}
		else
		{
			tempPosition = cachedTransform.position;
			tempPosition.z = ZDistConstant;
			cachedTransform.position = tempPosition;
			virtualTransform.localPosition = Vector3.back;
		}
	}

	private void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
		Graphics.Blit(src, dest);
	}

	/// <summary>
	/// Post-Render only occurs when NewCamera is attached to a camera; won't occur on Referenced classes.
	/// </summary>
	private void OnPostRender()
	{
		// Restores the fraction that LateUpdate's pixel snapping removed, then clears it so it is
		// applied only once.
		cachedTransform.position += postRenderDelta;
		postRenderDelta.x = postRenderDelta.y = postRenderDelta.z = 0;
	}

	#endregion

	#region Resolution Change Helpers

	private static bool HasResolutionChanged()
	{
		return Screen.width != lastResolution.x ||
				Screen.height != lastResolution.y;
	}

	private void OnResolutionChange()
	{
		lastResolution.x = Screen.width;
		lastResolution.y = Screen.height;

		switch(scalingMode)
		{
			case ScalingMode.None:
			{
				OnResolutionChangeNone();
				break;
			}
			default:
			{
				// lastScalingMode is updated only after this succeeds, so LateUpdate calls this
				// again while the mode differs.
				throw new NotImplementedException("ScalingMode options other than ScalingMode.None have been marked obsolete.");
			}
		}

		// Reapplies the current zoom, which overwrites the zoom-1 texel sizes and updates the
		// render target.
		SetZoom(currentZoom);

		lastScalingMode = scalingMode;
	}

	private static int GetRoundedPixelScale()
	{
		// Largest whole multiple of 1280x720 that fits the screen: 2560x1440 gives 2, 1920x1080
		// gives 1, anything smaller gives 0.
		return Mathf.Min(Mathf.FloorToInt(lastResolution.x / TargetResolution.x),
							Mathf.FloorToInt(lastResolution.y / TargetResolution.y));
	}

	#endregion

	#region Zoom Helpers

	private float GetZoom(float zoomFactor)
	{
		// LateUpdate compares this with the camera's orthographic size to undo changes made
		// elsewhere.
		return targetOrthoSize / zoomFactor;
	}

	private void SetZoom(float zoomFactor)
	{
		// e.g. zoom 0.5 gives 3.6 / 0.5 = 7.2, a view twice as tall, and the quad is scaled by 2
		// to keep filling it.
		float newZoom = targetOrthoSize / zoomFactor;

		cachedCamera.orthographicSize = newZoom;
		virtualCamera.orthographicSize = newZoom;

		virtualQuadTransform.localScale = VirtualQuadLocalScale / zoomFactor;

		// With a 720-pixel window and zoom 0.5 this is 1440, and the texel is 14.4 / 1440 = 0.01,
		// the same as at zoom 1.
		float screenResInWorldUnitsY = Mathf.Ceil(lastResolution.y / zoomFactor);
		texelSizeInWorldY = (newZoom + newZoom) / screenResInWorldUnitsY;
		texelSizeInWorldX = texelSizeInWorldY; //Pixels are square, so a texel is as wide as it is high.

		UpdateRenderTexture();
	}

	private void OnLevelWasLoadedEvent(Scene scene, LoadSceneMode loadSceneMode)
	{
		// Both values are set, so the zoom resets at once with no easing.
		currentZoom = targetZoom = DefaultZoom;
		// The snap acts only if a pan target is set at the next LateUpdate.
		SetSnapToTarget();

		Weather currWeather = GameManager.Status.CurrentWeather;

		// The first entry whose name matches and whose ineligible list lacks the current weather
		// wins; if none does, the previous background colour stays.
		for(int i = 0; i < sceneBgColours.Length; ++i)
		{
			SceneColorPair currPair = sceneBgColours[i];

			if(scene.name.Equals(currPair.SceneName))
			{
				if(!currPair.IneligableWeathers.Contains(currWeather))
				{
					cachedCamera.backgroundColor = currPair.Color;
					break;
				}
			}
		}
	}

	#endregion

	#region Specific responses to Resolution Change

	private void OnResolutionChangeNone()
	{
		// Always 3.6 in this mode; the window size changes only the texel sizes, e.g. 7.2 / 1080 ≈
		// 0.0067 at 1080 pixels high.
		targetOrthoSize = TargetResolution.y / VerticalPxToOrthoSize;

		texelSizeInWorldY = (targetOrthoSize + targetOrthoSize) / (lastResolution.y);
		texelSizeInWorldX = texelSizeInWorldY;

		cachedCamera.orthographicSize = targetOrthoSize;
		cachedCamera.rect = FullscreenRect;
	}

	[Obsolete("NewCamera OrthSize mode needs to be modified to calculate proper texel sizes")]
	private void OnResolutionChangeIncreaseOrthSize()
	{
		int ratio = Mathf.Max(GetRoundedPixelScale(), 1);
		// e.g. 1920x1080: scale 1, ratio 1920 / 1280 = 1.5, giving an orthographic size of 5.4.
		float pixelIncreaseRatio = (lastResolution.x / (TargetResolution.x * ratio));

		targetOrthoSize = TargetResolution.y / VerticalPxToOrthoSize * pixelIncreaseRatio;
		cachedCamera.orthographicSize = targetOrthoSize;
		cachedCamera.rect = FullscreenRect;
	}

	[Obsolete("NewCamera Letterboxing mode needs to be modified to calculate proper texel sizes")]
	private void OnResolutionChangeLetterboxing()
	{
		int pixelScale = Mathf.Max(GetRoundedPixelScale(), 1);

		Rect currRect = new Rect();
		// e.g. 1920x1080 at scale 1: width 1280/1920 ≈ 0.667 and x ≈ 0.167, centring the viewport.
		currRect.width = (pixelScale * TargetResolution.x) / lastResolution.x; //This represents how wide of a scaled resolution you can fit into x.
		currRect.height = (pixelScale * TargetResolution.y) / lastResolution.y; //This represents how tall of a scaled resolution you can fit into y.
		currRect.x = (1f - currRect.width) / 2f;
		currRect.y = (1f - currRect.height) / 2f;

		targetOrthoSize = TargetResolution.y / VerticalPxToOrthoSize;
		cachedCamera.orthographicSize = targetOrthoSize;
		cachedCamera.rect = currRect;
	}

	#endregion

	#region Render Texture Update Modes

	private void UpdateRenderTexture()
	{
		#region Base RenderTexture logic

		if(renderTexture == null)
		{
			// Created once at the target size with 24-bit depth and no mipmaps or anti-aliasing;
			// OnDestroy destroys it.
			renderTexture = new RenderTexture((int) TargetResolution.x, (int) TargetResolution.y, 24, RenderTextureFormat.ARGB32)
			{
				name = "_Camera",
				anisoLevel = 0,
				antiAliasing = 1,
				hideFlags = HideFlags.HideAndDontSave,
				useMipMap = false,
				autoGenerateMips = false
			};
		}

		// Any zoom other than exactly 1 switches to the larger temporary texture, created only the
		// first time and bilinear-filtered.
		if(currentZoom < DefaultZoom || currentZoom > DefaultZoom)
		{
			if(zoomTempRenderTexture == null)
			{
				zoomTempRenderTexture = RenderTexture.GetTemporary(Mathf.CeilToInt(TargetResolution.x / LowerZoomLimit),
																	Mathf.CeilToInt(TargetResolution.y / LowerZoomLimit),
																	24, RenderTextureFormat.ARGB32);
				zoomTempRenderTexture.filterMode = FilterMode.Bilinear;

				renderMaterial.mainTexture = zoomTempRenderTexture;
				cachedCamera.targetTexture = zoomTempRenderTexture;
			}
		}
		else
		{
			//Dirty hack to point sample on even multiples; otherwise bilinear.
			bool shouldUsePointSample = !(lastResolution.x / TargetResolution.x % 1f > 0f) &&
												!(lastResolution.y / TargetResolution.y % 1f > 0f);

			// Both ratios must be whole for point sampling: 2560x1440 gives 2 and 2 and uses
			// point, while 1920x1080 gives 1.5 and uses bilinear.
			renderTexture.filterMode = shouldUsePointSample ? FilterMode.Point : FilterMode.Bilinear;

			renderMaterial.mainTexture = renderTexture;
			cachedCamera.targetTexture = renderTexture;

			// Back at zoom 1, the temporary texture is returned to Unity's pool.
			if(zoomTempRenderTexture != null)
			{
				RenderTexture.ReleaseTemporary(zoomTempRenderTexture);
				zoomTempRenderTexture = null;
			}
		}

		#endregion
	}

	#endregion

	#region Control Delegates

	public static Vector3 ScreenToWorldPoint(Vector3 screenPos)
	{
		// Maps through the virtual camera because it draws to the screen at window size, while the
		// main camera draws into a fixed texture; both share x, y and orthographic size.
		return virtualCamera.ScreenToWorldPoint(screenPos);
	}

	/// <summary>
	/// Used for Casting2D-to-Rays check against clicks.
	/// </summary>
	public static RaycastHit2D ScreenPointToRaycast2D(Vector3 screenPos)
	{
		return Physics2D.Raycast(ScreenToWorldPoint(screenPos), Vector3.forward);
	}

	public static Vector3 GetCameraPosition()
	{
		return cachedTransform.position;
	}

	public static void SetCameraPosition(Vector3 worldPosition)
	{
		// The next LateUpdate forces z back to -6, and any follow or pan target overrides this
		// position.
		cachedTransform.position = worldPosition;
	}

	public static void SetCanvasCamera(Canvas canvas)
	{
		// Puts the canvas on the camera that draws to the screen, not the one rendering into the
		// texture.
		canvas.worldCamera = virtualCamera;
	}

	public static void SetClearColour(Color colour)
	{
		cachedCamera.backgroundColor = colour;
	}

	public static void SetClearColour(float red, float green, float blue)
	{
		// Keeps the current alpha, such as the 5/256 default in SceneColorPair.
		Color colorAlpha = cachedCamera.backgroundColor;

		colorAlpha.r = red;
		colorAlpha.g = green;
		colorAlpha.b = blue;

		cachedCamera.backgroundColor = colorAlpha;
	}

	public static float GetZoomFactor()
	{
		return currentZoom;
	}

	public static void SetZoomFactor(float zoomFactor)
	{
		if(zoomFactor > UpperZoomLimit || zoomFactor < LowerZoomLimit)
		{
			Debug.LogError($"SetZoomFactor({zoomFactor}) is outside parameters: Min {LowerZoomLimit} Max {UpperZoomLimit}" +
							"\nThese constants are defined by NewCamera's renderTexture." +
							"\nPlease investigate the implications of changing these constants before proceeding.");
			// e.g. 2 becomes 1 and 0.25 becomes 0.5, keeping the view within the 2560x1440 zoom
			// texture.
			zoomFactor = Mathf.Clamp(zoomFactor, LowerZoomLimit, UpperZoomLimit);
		}

		// Only the target changes; LateUpdate eases toward it unless SetSnapToZoom was called.
		targetZoom = zoomFactor;
	}

	public static void SetFollowTransform(Transform transform)
	{
		followTargetTransformOption = transform;
	}

	public static void SetFollowTransformClear()
	{
		followTargetTransformOption = null;
	}

	public static void SetPanTargetTransform(Transform transform)
	{
		// Takes priority over any follow target until the pan arrives.
		panTargetTransformOption = transform;
	}

	public static void SetPanTargetTransformClear()
	{
		panTargetTransformOption = null;
	}

	public static void SetSnapToTarget()
	{
		isPendingSnapToTarget = true;
	}

	public static void SetSnapToZoom()
	{
		isPendingZoomToTarget = true;
	}

	#endregion
}
