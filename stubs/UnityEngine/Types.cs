// Stand-in for the Unity engine: Vector3, Quaternion, sound, physics and sprite components, and the
// parts these machines lack (the device, the renderer), which print one line of what was asked.
using System;
using System.Globalization;
using System.Web;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 down {
			get { return new Vector3 (0, -1, 0); }
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity {
			get { return new Quaternion (); }
		}
	}

	public class AudioSource : Behaviour
	{
		public bool loop;
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	/// <summary>
	/// Made by the host side, which plays the physics' part, for OnCollisionEnter2D.
	/// </summary>
	public class Collision2D
	{
		public GameObject gameObject;

		public Collision2D (GameObject other)
		{
			gameObject = other;
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public static class Handheld
	{
		/// <summary>
		/// Stand-in for the device: prints that it would vibrate.
		/// </summary>
		public static void Vibrate ()
		{
			Console.WriteLine ("[device] vibrate");
		}
	}

	public static class ScreenCapture
	{
		/// <summary>
		/// Stand-in for the renderer: prints the file name of the screenshot it would take.
		/// </summary>
		public static void CaptureScreenshot (string filename)
		{
			Console.WriteLine ("[renderer] screenshot " + filename);
		}
	}

	public class WWW
	{
		public static string EscapeURL (string s)
		{
			return HttpUtility.UrlEncode (s);
		}
	}
}
