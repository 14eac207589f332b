// Stand-in for the Unity engine's built-in components and assets, plain: physics without collision
// detection, audio and animation that only keep what is played, textures that keep their size and
// the pixels set on them (read back with bilinear filtering), and WWW requests that fetch for real
// (file: from disk, http and https through HttpClient) and read only the size of a PNG image.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Gravity and velocity move the body each frame, unless it stands on something: from the start,
	/// and whenever its velocity is set to zero, until its next AddForce.
	/// </summary>
	public class Rigidbody : Component
	{
		Vector3 m_velocity;
		bool m_standing = true;

		public bool useGravity = true;
		public float mass = 1;

		public Vector3 velocity
		{
			get { return m_velocity; }
			set
			{
				m_velocity = value;
				if (value == Vector3.zero)
					m_standing = true;
			}
		}

		public void AddForce(Vector3 force)
		{
			m_velocity += force / mass * 0.02f;
			m_standing = false;
		}

		internal void Step(float deltaTime)
		{
			if (m_standing)
				return;
			if (useGravity)
				m_velocity.y -= 9.81f * deltaTime;
			transform.position += m_velocity * deltaTime;
		}
	}

	public class Collider : Behaviour
	{
	}

	public class Collision
	{
		public Collision(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Keeps the name of the last clip played; null clips are ignored.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public string lastPlayed;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip)
				lastPlayed = clip.name;
		}
	}

	/// <summary>
	/// A clip plays for one second of scaled time.
	/// </summary>
	public class Animation : Behaviour
	{
		string m_clip;
		float m_start;

		public bool Play(string animation)
		{
			m_clip = animation;
			m_start = Time.time;
			return true;
		}

		public bool Play()
		{
			return Play("default");
		}

		public bool IsPlaying(string name)
		{
			return isPlaying && m_clip == name;
		}

		public bool isPlaying { get { return m_clip != null && Time.time - m_start < 1; } }
	}

	public class ParticleSystem : Component
	{
		float m_start = float.NegativeInfinity;

		public void Play()
		{
			m_start = Time.time;
		}

		public bool isPlaying { get { return Time.time - m_start < 1; } }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public int cullingMask = -1;
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class Renderer : Component
	{
		public bool receiveShadows = true;
	}

	public enum TextureFormat { RGB24, ARGB32, RGBA32 }

	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public int width { get; private set; }
		public int height { get; private set; }

		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		Color[] m_pixels;

		public void SetPixels(Color[] colors)
		{
			m_pixels = (Color[])colors.Clone();
		}

		/// <summary>
		/// Blends the four texels nearest to (u, v), whose range 0..1 spans the texture; at the edges
		/// the border texels repeat. A texture that has no pixels set is black.
		/// </summary>
		public Color GetPixelBilinear(float u, float v)
		{
			float x = Mathf.Clamp(u * width - 0.5f, 0, width - 1), y = Mathf.Clamp(v * height - 0.5f, 0, height - 1);
			int x0 = (int)x, y0 = (int)y, x1 = Math.Min(x0 + 1, width - 1), y1 = Math.Min(y0 + 1, height - 1);
			float fx = x - x0, fy = y - y0;
			Color bottom = Lerp(Texel(x0, y0), Texel(x1, y0), fx), top = Lerp(Texel(x0, y1), Texel(x1, y1), fx);
			return Lerp(bottom, top, fy);
		}

		Color Texel(int x, int y)
		{
			return m_pixels == null ? new Color(0, 0, 0, 1) : m_pixels[y * width + x];
		}

		static Color Lerp(Color a, Color b, float t)
		{
			return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>
	/// Fetches the URL's bytes: a file: URL from disk at once, http and https in the background. It is
	/// done when they have arrived; its texture has the width and height of the PNG header. A failed
	/// fetch, or bytes that are not a PNG, give an error and no texture.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient s_client = new HttpClient();
		static readonly byte[] s_pngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

		readonly Task<byte[]> m_fetch;

		public WWW(string url)
		{
			this.url = url;
			try
			{
				Uri uri = new Uri(url);
				m_fetch = uri.IsFile ? Task.FromResult(File.ReadAllBytes(uri.LocalPath)) : s_client.GetByteArrayAsync(uri);
			}
			catch (Exception e)
			{
				m_fetch = Task.FromException<byte[]>(e);
			}
		}

		public string url { get; private set; }
		public bool isDone { get { return m_fetch.IsCompleted; } }

		public string error
		{
			get
			{
				if (!isDone)
					return null;
				if (!m_fetch.IsCompletedSuccessfully)
					return m_fetch.IsFaulted ? m_fetch.Exception.InnerException.Message : "request cancelled";
				byte[] bytes = m_fetch.Result;
				bool png = bytes.Length >= 24 && bytes.AsSpan(0, 8).SequenceEqual(s_pngSignature)
					&& System.Text.Encoding.ASCII.GetString(bytes, 12, 4) == "IHDR";
				return png ? null : "not a PNG image";
			}
		}

		public Texture2D texture
		{
			get
			{
				if (!isDone || error != null)
					return null;
				byte[] bytes = m_fetch.Result;
				return new Texture2D(BigEndian(bytes, 16), BigEndian(bytes, 20));
			}
		}

		static int BigEndian(byte[] bytes, int at)
		{
			return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}
}
