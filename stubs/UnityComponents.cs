// Stand-in for Unity's rendering, audio, animation and particle types (UnityEngine is not in this project):
// they keep what the code sets and draw or sound nothing; an animation reports itself finished.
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
		public void SetTexture(string n, Texture t) { if (n == "_MainTex") mainTexture = t; else properties[n] = t; }
		public void SetTextureOffset(string n, Vector2 o) { if (n == "_MainTex") mainTextureOffset = o; else properties[n] = o; }
	}

	public abstract class Renderer : Component
	{
		Material materialValue;
		public bool enabled = true;
		public Material sharedMaterial { get => materialValue ??= new Material(); set => materialValue = value; }
		public Material material { get => sharedMaterial; set => materialValue = value; }
		public Material[] materials { get => new[] { sharedMaterial }; set => materialValue = value.Length > 0 ? value[0] : null; }
		public Material[] sharedMaterials { get => materials; set => materials = value; }
		public int sortingOrder;
		public bool isVisible => enabled && gameObject.activeInHierarchy;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
	public class TextMesh : Component { public string text; public Color color = Color.white; public int fontSize; public float characterSize = 1; }
	public enum LightShadows { None, Hard, Soft }
	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1; public LightShadows shadows; }

	public class AudioClip : Object { public float length; }
	public class AudioListener : Behaviour { public static float volume = 1; public static bool pause; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public int priority = 128;
		public bool loop, mute, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Play(ulong delay) => Play();
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volume) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
	}

	public enum WrapMode { Default, Once, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer, StopAll }
	public class AnimationClip : Object { public float length; public WrapMode wrapMode; }
	public class AnimationState
	{
		public string name;
		public float speed = 1, time, normalizedTime, length, weight;
		public WrapMode wrapMode;
		public bool enabled;
		public AnimationClip clip;
	}
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		public string playing;
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState { name = name };
		public bool Play() { playing = clip != null ? clip.name : ""; return true; }
		public bool Play(string name) { playing = name; return true; }
		public bool Play(string name, PlayMode mode) => Play(name);
		public void CrossFade(string name) => Play(name);
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public void Rewind() { }
		public void Sample() { }
		// An animation reports itself finished at once, so flows that wait for one go on.
		public bool isPlaying => false;
		public bool IsPlaying(string name) => false;
		public AnimationClip GetClip(string name) => states.TryGetValue(name, out AnimationState s) ? s.clip : null;
		public int GetClipCount() => states.Count;
		public void AddClip(AnimationClip c, string name) => this[name].clip = c;
		public void RemoveClip(string name) => states.Remove(name);
		public void RemoveClip(AnimationClip c) { foreach (AnimationState s in new List<AnimationState>(states.Values)) if (s.clip == c) states.Remove(s.name); }
		public IEnumerator GetEnumerator() => states.Values.GetEnumerator();
	}

	public struct AnimatorStateInfo
	{
		public int nameHash, fullPathHash, shortNameHash;
		public float normalizedTime, length;
		public bool IsName(string name) => Animator.StringToHash(name) == nameHash || Animator.StringToHash("Base Layer." + name) == nameHash;
	}
	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		public float speed = 1;
		public string state = "";
		public static int StringToHash(string name)
		{
			int h = 0;
			foreach (char c in name) h = h * 31 + c;
			return h;
		}
		public void SetBool(string n, bool v) => parameters[StringToHash(n)] = v;
		public void SetBool(int id, bool v) => parameters[id] = v;
		public bool GetBool(string n) => GetBool(StringToHash(n));
		public bool GetBool(int id) => parameters.TryGetValue(id, out object v) && (bool)v;
		public void SetInteger(string n, int v) => parameters[StringToHash(n)] = v;
		public void SetInteger(int id, int v) => parameters[id] = v;
		public int GetInteger(string n) => parameters.TryGetValue(StringToHash(n), out object v) ? (int)v : 0;
		public void SetFloat(string n, float v) => parameters[StringToHash(n)] = v;
		public void SetFloat(int id, float v) => parameters[id] = v;
		public void SetTrigger(string n) => parameters[StringToHash(n)] = true;
		public void SetTrigger(int id) => parameters[id] = true;
		public void ResetTrigger(string n) => parameters.Remove(StringToHash(n));
		public void Play(string name) { state = name; }
		public void Play(string name, int layer) { state = name; }
		public void Play(string name, int layer, float time) { state = name; }
		public void Play(int hash) { state = hash.ToString(); }
		// The state played, reported finished (normalizedTime 1), so flows that wait for one go on.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			string s = state.Contains(".") ? state : "Base Layer." + state;
			return new AnimatorStateInfo { nameHash = StringToHash(s), fullPathHash = StringToHash(s), shortNameHash = StringToHash(state), normalizedTime = 1, length = 0 };
		}
		public bool IsInTransition(int layer) => false;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop, playOnAwake = true, enableEmission = true;
		public float startLifetime, startSpeed, duration, playbackSpeed = 1;
		public Color startColor = Color.white;
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) { isPlaying = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { }
		public void Emit(int count) { }
		public bool IsAlive() => false;
		public bool IsAlive(bool withChildren) => false;
	}
	public class ParticleEmitter : Component
	{
		public bool emit, enabled = true;
		public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission;
		public int particleCount => 0;
		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { }
	}

	public enum EventType { MouseDown, MouseUp, KeyDown, KeyUp, Repaint, Layout }
	public class Event
	{
		public static Event current => null;
		public EventType type;
		public KeyCode keyCode;
	}
}
