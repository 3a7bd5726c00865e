// Stand-in for the game engine's rendering, audio and asset types: renderers, meshes, materials, textures (JPEG through Stb*), quality settings, terrain, sound.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		// The first read gives this renderer a copy of its own, so colouring one object leaves the others alone.
		public Material material
		{
			get
			{
				if (_material == null || !ReferenceEquals(_material.owner, this)) { _material = _material == null ? new Material() : Instantiate(_material); _material.owner = this; }
				return _material;
			}
			set { _material = value; if (value != null) value.owner = this; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class MeshFilter : Component
	{
		Mesh _mesh;
		// As with Renderer.material: the first read gives this filter its own copy.
		public Mesh mesh
		{
			get
			{
				if (_mesh == null || !ReferenceEquals(_mesh.owner, this)) { _mesh = _mesh == null ? new Mesh() : Instantiate(_mesh); _mesh.owner = this; }
				return _mesh;
			}
			set { _mesh = value; if (value != null) value.owner = this; }
		}
	}

	public class Mesh : Object
	{
		internal Component owner;
		Vector3[] _vertices = new Vector3[0];
		Color32[] _colors32 = new Color32[0];
		public Vector3[] vertices { get { return (Vector3[])_vertices.Clone(); } set { _vertices = (Vector3[])value.Clone(); } }
		public Color32[] colors32 { get { return (Color32[])_colors32.Clone(); } set { _colors32 = (Color32[])value.Clone(); } }
	}

	public class Material : Object
	{
		internal Component owner;
		public Color color = Color.white;
	}
	public static class Shader { public static int globalMaximumLOD = 600; }

	public enum TextureFormat { RGB24 = 3 }

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		/// <summary>
		/// The format and mipChain arguments are ignored and only the size is kept, whereas Unity
		/// uses both to lay out the texture.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			Resize(width, height);
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors)
		{
			if (colors.Length != pixels.Length) throw new ArgumentException("SetPixels: the array has " + colors.Length + " colours for " + pixels.Length + " pixels.");
			colors.CopyTo(pixels, 0);
		}
		public bool Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			return true;
		}
		/// <summary>
		/// Does nothing, since the pixels live only in this array; Unity's Apply uploads the
		/// changed pixels to the GPU.
		/// </summary>
		public void Apply() { }

		// The screen is never drawn: every pixel read from it has the background colour of the main (or first enabled) camera.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Camera cam = Camera.main ?? Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			Color bg = cam != null ? cam.backgroundColor : Color.black;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
					if (sx >= 0 && sy >= 0 && sx < Screen.width && sy < Screen.height && dx >= 0 && dy >= 0 && dx < width && dy < height)
						pixels[dy * width + dx] = bg;
				}
		}

		public byte[] EncodeToJPG(int quality)
		{
			var data = new byte[width * height * 3];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[(height - 1 - y) * width + x];
					int i = (y * width + x) * 3;
					data[i] = c.r; data[i + 1] = c.g; data[i + 2] = c.b;
				}
			using (var ms = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WriteJpg(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, ms, quality);
				return ms.ToArray();
			}
		}

		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult img;
			try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			if (img == null || img.Data == null) return false;
			Resize(img.Width, img.Height);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					int i = ((height - 1 - y) * width + x) * 4;
					pixels[y * width + x] = new Color32(img.Data[i], img.Data[i + 1], img.Data[i + 2], img.Data[i + 3]);
				}
			return true;
		}
	}

	public static class QualitySettings
	{
		public static int antiAliasing, masterTextureLimit;
		public static bool realtimeReflectionProbes = true;
	}
	public static class RenderSettings { public static float fogDensity = 0.01f; }
	/// <summary>
	/// Does nothing here, whereas Unity merges the static meshes of the given objects into batches.
	/// </summary>
	public static class StaticBatchingUtility { public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { } }
	public static class SystemInfo
	{
		public static string graphicsDeviceVendor { get { return "Stand-in"; } }
		public static string graphicsDeviceVersion { get { return "Stand-in"; } }
	}

	public class Light : Behaviour { }
	public class ReflectionProbe : Behaviour
	{
		public float intensity = 1f;
		public bool boxProjection;
		int renders;
		/// <summary>
		/// Renders nothing and returns how many times this probe has been asked, whereas Unity
		/// queues a render and returns its ID.
		/// </summary>
		public int RenderProbe() { return ++renders; }
	}
	public class Terrain : Behaviour
	{
		public float treeDistance = 5000f, treeBillboardDistance = 50f, detailObjectDistance = 80f, detailObjectDensity = 1f, basemapDistance = 1000f;
		public int treeMaximumFullLODCount = 50;
		public static Terrain activeTerrain
		{
			get { return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Terrain>()).FirstOrDefault(t => t != null && t.enabled); }
		}
	}

	public class TextMesh : Component { public string text = ""; }
	public class Rigidbody : Component { public bool freezeRotation; }

	public class AudioClip : Object { }
	public class AudioListener : Behaviour { }
	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Play, Stop and PlayOneShot make no sound and change no state here, unlike Unity, where
		/// they start and stop playback.
		/// </summary>
		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }
		public string text { get; }
	}
}
