// Stand-in for Unity's rendering, audio, animation and particle types (UnityEngine is not in this project):
// they keep what the code sets and draw or sound nothing; an animation reports itself finished (and sends
// the message that the scene table names for a state's end).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture
	{
		public byte[] data;
		Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// Keeps the PNG and reads its size from the IHDR chunk, as Unity does on loading it.
		public bool LoadImage(byte[] png)
		{
			if (png == null || png.Length < 24 || png[0] != 0x89 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G') return false;
			data = png;
			width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
			height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
			return true;
		}
	}
	public class Sprite : Object { }
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material m) { color = m.color; mainTexture = m.mainTexture; shader = m.shader; }
		public Material(Shader s) { shader = s; }
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public void SetColor(string n, Color c) { if (n == "_Color") color = c; else properties[n] = c; }
		public Color GetColor(string n) => n == "_Color" ? color : properties.TryGetValue(n, out object v) ? (Color)v : Color.white;
		public void SetFloat(string n, float f) => properties[n] = f;
		public float GetFloat(string n) => properties.TryGetValue(n, out object v) ? (float)v : 0;
	}

	public abstract class Renderer : Component
	{
		Material materialValue;
		public bool enabled = true;
		public Material sharedMaterial { get => materialValue ??= new Material(); set => materialValue = value; }
		public Material material { get => sharedMaterial; set => materialValue = value; }
		public Material[] materials { get => new[] { sharedMaterial }; set => materialValue = value.Length > 0 ? value[0] : null; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
	public class TextMesh : Component { public string text; public Color color = Color.white; public int fontSize; public float characterSize = 1; }
	public enum LightShadows { None, Hard, Soft }
	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1; public LightShadows shadows; }

	public class AudioClip : Object { }
	public class AudioListener : Behaviour { public static float volume = 1; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute;
		public int priority = 128;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
	}

	public class AnimationClip : Object { }
	public class AnimationState { public string name; public AnimationClip clip; }
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public int GetClipCount() => states.Count;
		public void AddClip(AnimationClip c, string name) => states[name] = new AnimationState { name = name, clip = c };
		public void RemoveClip(AnimationClip c) { foreach (AnimationState s in new List<AnimationState>(states.Values)) if (s.clip == c) states.Remove(s.name); }
		public IEnumerator GetEnumerator() => new List<AnimationState>(states.Values).GetEnumerator();
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
		public float normalizedTime;
		public bool IsName(string name) => Animator.StringToHash(name) == nameHash || Animator.StringToHash("Base Layer." + name) == nameHash;
	}
	// A state machine stand-in: the state is the last bool set on or trigger set, named as its parameter,
	// and it reports itself finished (normalizedTime 1), so flows that wait for one go on. A state whose
	// clip's event calls a script at its end sends that message as it finishes (the scene table names it).
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		internal Dictionary<string, string> endMessages = new Dictionary<string, string>();
		public float speed = 1;
		public string state = "";
		public static int StringToHash(string name)
		{
			int h = 0;
			foreach (char c in name) h = h * 31 + c;
			return h;
		}
		public void SetBool(string n, bool v) { bools[n] = v; if (v) Play(n); }
		public void SetTrigger(string n) => Play(n);
		void Play(string n)
		{
			state = n;
			if (endMessages.TryGetValue(n, out string m) && enabled && gameObject.activeInHierarchy) SendMessage(m);
		}
		public void SetFloat(string n, float v) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
			new AnimatorStateInfo { nameHash = StringToHash("Base Layer." + state), normalizedTime = 1 };
		public bool IsInTransition(int layer) => false;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool enableEmission = true;
		public float startSpeed;
		public void Play(bool withChildren) { isPlaying = true; }
		public bool IsAlive(bool withChildren) => false;
	}
	public class ParticleEmitter : Component { public float maxEmission; }

	// No GUI events here: OnGUI is never called.
	public class Event
	{
		public static Event current => null;
		public KeyCode keyCode;
	}
}
