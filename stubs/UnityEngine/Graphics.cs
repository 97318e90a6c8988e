// Stand-in for the Unity engine's camera, immediate-mode GUI, textures and sound: a plain replacement that
// records what is drawn and prints what would be heard.
using System;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g ? g.GetComponent<Camera>() : null;
			}
		}

		/// <summary>A pinhole projection in screen pixels from the bottom left; z is the depth, negative behind.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float focal = Screen.height / 2 / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2 + v.x / v.z * focal, Screen.height / 2 + v.y / v.z * focal, v.z);
		}
	}

	public class GUIStyle {
		public string name;
	}

	public class Texture : Object {
		public int width, height;
	}

	/// <summary>A blank texture of a size.</summary>
	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>Records what is drawn this frame, with rects mapped through matrix to screen pixels.</summary>
	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.identity;
		internal static bool used;

		public static void DrawTexture(Rect position, Texture image) { Engine.Draw("texture", image ? image.name : "", position); }
		public static void Label(Rect position, string text, GUIStyle style) { Engine.Draw("label", text, position); }

		/// <summary>True when this frame's click lies in the button and no button drawn before took it.</summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			Rect r = Engine.Draw("button", style.name, position);
			if (used || Input.click == null || !r.Contains(Input.click.Value)) return false;
			used = true;
			return true;
		}
	}

	/// <summary>An on-screen image; pixelInset is in screen pixels from the bottom left.</summary>
	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
		public bool HitTest(Vector2 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class AudioClip : Object { }

	/// <summary>Prints a line where a sound would start or stop.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		bool playing;

		public void Play() {
			playing = true;
			Console.WriteLine("sound: play " + (clip ? clip.name : ""));
		}

		public void Stop() {
			if (playing) Console.WriteLine("sound: stop");
			playing = false;
		}

		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: play " + clip.name); }
	}
}
