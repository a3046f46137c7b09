// A plain stand-in for the Unity engine, not the engine: cameras, renderers and textures hold their
// settings; nothing is drawn.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; }
		public float nearClipPlane { get; set; }
		public float farClipPlane { get; set; }
		public bool allowHDR { get; set; }
		public bool allowMSAA { get; set; }
		public bool allowDynamicResolution { get; set; }
		public bool useOcclusionCulling { get; set; }
		public int cullingMask { get; set; }
		public CameraClearFlags clearFlags { get; set; }
		public Color backgroundColor { get; set; }
		public RenderTexture targetTexture { get; set; }
		public Rect rect { get; set; }

		public void CopyFrom(Camera other)
		{
			// Copies only the properties declared on this stub; Unity's CopyFrom also matches the
			// transform and the layer.
			foreach(PropertyInfo property in typeof(Camera).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				property.SetValue(this, property.GetValue(other));
			}
		}

		/// <summary>
		/// The orthographic mapping: the screen's centre is the camera's position, its height is
		/// twice orthographicSize, and z is the camera's z plus the screen point's z.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Unity sizes this from the camera's pixel rect, or its targetTexture, and applies
			// rotation; this stub uses Screen and ignores rect, rotation and targetTexture.
			float worldHeight = orthographicSize * 2f;
			float worldWidth = worldHeight * Screen.width / Screen.height;
			Vector3 cameraPosition = transform.position;

			return new Vector3(cameraPosition.x + (position.x / Screen.width - 0.5f) * worldWidth,
								cameraPosition.y + (position.y / Screen.height - 0.5f) * worldHeight,
								cameraPosition.z + position.z);
		}
	}

	public class Renderer : Component
	{
		private Material instance;

		public bool enabled { get; set; } = true;
		public LightProbeUsage lightProbeUsage { get; set; }
		public ReflectionProbeUsage reflectionProbeUsage { get; set; }
		public ShadowCastingMode shadowCastingMode { get; set; }
		public bool receiveShadows { get; set; }
		public MotionVectorGenerationMode motionVectorGenerationMode { get; set; }
		public bool allowOcclusionWhenDynamic { get; set; }
		public Material sharedMaterial { get; set; }

		/// <summary>
		/// As in the engine, the renderer's own copy of its shared material, made on first use.
		/// </summary>
		public Material material
		{
			get
			{
				if(sharedMaterial != null && sharedMaterial != instance)
				{
					sharedMaterial = instance = new Material(sharedMaterial);
				}
				return sharedMaterial;
			}
		}
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
	}

	public sealed class MeshCollider : Component
	{
	}

	public sealed class Animator : Behaviour
	{
		/// <summary>
		/// Stand-in only: the triggers set, in order.
		/// </summary>
		public List<string> setTriggers { get; } = new List<string>();

		public void SetTrigger(string name) => setTriggers.Add(name);
	}

	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
	}

	public class Material : Object
	{
		public Material()
		{
		}

		public Material(Material source)
		{
			// Only mainTexture is copied; Unity's copy also takes the shader and every other
			// property.
			mainTexture = source.mainTexture;
		}

		public Texture mainTexture { get; set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode { get; set; }
		public int anisoLevel { get; set; }
	}

	public class RenderTexture : Texture
	{
		public int antiAliasing { get; set; }
		public bool useMipMap { get; set; }
		public bool autoGenerateMips { get; set; }

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}

		public void Release()
		{
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) =>
			new RenderTexture(width, height, depthBuffer, format);

		public static void ReleaseTemporary(RenderTexture temp) => temp.Release();
	}

	public static class Graphics
	{
		/// <summary>
		/// Draws nothing here, unlike Unity, which copies source into dest.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest)
		{
		}
	}

	public enum CameraClearFlags { SolidColor }
	public enum PrimitiveType { Quad }
	public enum HideFlags { HideAndDontSave }
	public enum FilterMode { Point, Bilinear }
	public enum RenderTextureFormat { ARGB32 }
	public enum MotionVectorGenerationMode { ForceNoMotion }
}

namespace UnityEngine.Rendering
{
	public enum LightProbeUsage { Off }
	public enum ReflectionProbeUsage { Off }
	public enum ShadowCastingMode { Off }
}
