// Stand-ins for Unity's components that only draw, animate or sound: plain holders of the values the
// scripts set, readable by the host and tests. Not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public void SetInteger(string name, int value) => values[name] = value;
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Material sharedMaterial => material;
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		/// <summary>Every clip played, in order.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play() { if (clip != null) played.Add(clip); }
		public void PlayOneShot(AudioClip c) { if (c != null) played.Add(c); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts name this namespace; scene loading goes through Application.LoadLevel.
	public static class SceneManager { }
}
