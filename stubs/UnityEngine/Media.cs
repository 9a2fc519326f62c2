// Stand-in for UnityEngine (Unity 3.x): renderers, materials, textures, cameras, GUI elements, sound and animation
// as the state the scripts set and read. Nothing is drawn or heard; sounds and animations keep their time as the
// frames go, so that isPlaying and the states' times are real.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public static Texture2D whiteTexture { get; } = new Texture2D(4, 4) { name = "white" };
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			foreach (KeyValuePair<string, Texture> t in source._textures) _textures[t.Key] = t.Value;
			foreach (KeyValuePair<string, Vector2> o in source._offsets) _offsets[o.Key] = o.Value;
			foreach (KeyValuePair<string, Vector2> s in source._scales) _scales[s.Key] = s.Value;
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public bool HasProperty(string propertyName) { return propertyName == "_MainTex" || propertyName == "_Color" || _textures.ContainsKey(propertyName); }
		public void SetTexture(string propertyName, Texture texture) { _textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return _textures.TryGetValue(propertyName, out t) ? t : null;
		}
		public void SetTextureOffset(string propertyName, Vector2 offset) { _offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return _offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}
		public void SetTextureScale(string propertyName, Vector2 scale) { _scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 v;
			return _scales.TryGetValue(propertyName, out v) ? v : Vector2.one;
		}
	}

	public class Renderer : Component
	{
		bool _enabled = true;
		bool _instanced;
		Material _material;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		internal bool seen;
		public Material sharedMaterial { get { return _material; } set { _material = value; _instanced = false; } }

		// The renderer's own copy of its material, made on first use.
		public Material material
		{
			get
			{
				if (!_instanced)
				{
					_material = _material == null ? new Material((Shader)null) { name = "Default" } : new Material(_material) { name = _material.name + " (Instance)" };
					_instanced = true;
				}
				return _material;
			}
			set { _material = value; _instanced = true; }
		}
		internal override void OnCloned() { _instanced = false; }
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float depth { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Live()) if (go.active && go.tag == "MainCamera" && go.camera != null && go.camera.enabled) return go.camera;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (GameObject go in Host.Live()) if (go.active && go.camera != null && go.camera.enabled) cameras.Add(go.camera);
				return cameras.ToArray();
			}
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		float aspect { get { return pixelRect.width / pixelRect.height; } }
		float tanHalf { get { return Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect r = pixelRect;
			float vx = (position.x - r.x) / r.width * 2f - 1f, vy = (position.y - r.y) / r.height * 2f - 1f;
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(vx * orthographicSize * aspect, vy * orthographicSize, nearClipPlane), transform.forward);
			Vector3 direction = transform.rotation * new Vector3(vx * tanHalf * aspect, vy * tanHalf, 1f);
			return new Ray(transform.position + direction * nearClipPlane, direction);
		}

		public void Render() { }

		// What the engine does when the cameras render a frame, in depth order: OnPreRender and OnPostRender to each
		// camera's scripts; then a renderer that came into the sight of a camera, or went out of all, hears
		// OnBecameVisible / OnBecameInvisible.
		internal static void RenderFrame()
		{
			List<Camera> cameras = new List<Camera>(allCameras);
			cameras.Sort((a, b) => a.depth.CompareTo(b.depth));
			foreach (Camera c in cameras)
			{
				c.SendMessage("OnPreRender", SendMessageOptions.DontRequireReceiver);
				c.SendMessage("OnPostRender", SendMessageOptions.DontRequireReceiver);
			}
			foreach (GameObject go in Host.Live())
			{
				Renderer r = go.renderer;
				if (r == null || !go.active) continue;
				bool seen = r.enabled && cameras.Exists(c => c.Sees(go.transform.position));
				if (seen == r.seen) continue;
				r.seen = seen;
				go.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
			}
		}

		bool Sees(Vector3 point)
		{
			Vector3 screen = WorldToScreenPoint(point);
			return screen.z > nearClipPlane && screen.z < farClipPlane && pixelRect.Contains(screen);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float vx = orthographic ? local.x / (orthographicSize * aspect) : local.x / (local.z * tanHalf * aspect);
			float vy = orthographic ? local.y / orthographicSize : local.y / (local.z * tanHalf);
			return new Vector3(r.x + (vx + 1f) * 0.5f * r.width, r.y + (vy + 1f) * 0.5f * r.height, local.z);
		}
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	// The screen the host offers: its resolutions, and the one set last.
	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static bool showCursor = true;
		public static Resolution[] resolutions = { new Resolution { width = 800, height = 600 }, new Resolution { width = 1024, height = 768 }, new Resolution { width = 1280, height = 1024 } };
		static Screen() { width = 1024; height = 768; }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public enum QualityLevel { Fastest = 0, Fast = 1, Simple = 2, Good = 3, Beautiful = 4, Fantastic = 5 }
	public static class QualitySettings { public static QualityLevel currentLevel = QualityLevel.Good; }

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor, ambientLight;
		public static float fogDensity;
		static RenderSettings() { Defaults(); }
		internal static void Defaults() { fog = false; fogColor = Color.gray; fogDensity = 0.01f; ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f); }
	}

	public class Light : Behaviour { public float intensity { get; set; } = 1f; }

	// Particles are not simulated: the emitter keeps its settings.
	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
		public float minSize { get; set; }
		public float maxSize { get; set; }
		public void Emit(int count) { }
	}

	public class TextMesh : Component { public string text { get; set; } = ""; }

	// A movie plays for its length in the host's time; no picture.
	public class MovieTexture : Texture
	{
		readonly float duration;
		float _start = -1f;
		public bool loop { get; set; }
		public MovieTexture(string name, float duration) { this.name = name; this.duration = duration; }
		public bool isPlaying { get { return _start >= 0f && (loop || Time.time - _start < duration); } }
		public void Play() { _start = Time.time; }
		public void Stop() { _start = -1f; }
	}

	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }
	public static class GUI
	{
		public static Color color { get; set; }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
	}

	// The event OnGUI reads: the key the host pressed this frame.
	public class Event
	{
		public KeyCode keyCode;
		public static Event current { get; set; }
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }

		// The rectangle it covers on the screen: its transform's position and scale in screen parts, plus its inset.
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width + pixelInset.width, h = s.y * Screen.height + pixelInset.height;
			return new Rect(p.x * Screen.width - s.x * Screen.width * 0.5f + pixelInset.x, p.y * Screen.height - s.y * Screen.height * 0.5f + pixelInset.y, w, h);
		}
	}

	public class GUILayoutOption { }

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void Label(string text, params GUILayoutOption[] options) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		float _oneShotLeft;
		bool _playing;

		public bool isPlaying { get { return _playing || _oneShotLeft > 0f; } }
		public void Play()
		{
			time = 0f;
			_playing = true;
			Host.Played.Add(clip != null ? clip.name : "");
		}
		public void Stop() { _playing = false; time = 0f; }
		public void PlayOneShot(AudioClip clip)
		{
			_oneShotLeft = Mathf.Max(_oneShotLeft, clip != null ? clip.length : 0f);
			Host.Played.Add(clip != null ? clip.name : "");
		}

		internal override void EngineAwake() { if (playOnAwake && clip != null) Play(); }
		internal override void Tick(float deltaTime)
		{
			_oneShotLeft -= deltaTime;
			if (!_playing) return;
			time += deltaTime * pitch;
			float length = clip != null ? clip.length : 0f;
			if (time < length) return;
			if (loop && length > 0f) time %= length;
			else Stop();
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	public class AnimationClip : Object
	{
		public float length { get; private set; }
		public WrapMode wrapMode { get; set; }
		public float frameRate { get; set; } = 30f;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public int layer { get; set; }
		internal readonly List<Transform> mixing = new List<Transform>();
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		public void AddMixingTransform(Transform mix, bool recursive) { if (!mixing.Contains(mix)) mixing.Add(mix); }
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> _states = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public AnimationCullingType cullingType { get; set; } = AnimationCullingType.AlwaysAnimate;
		public WrapMode wrapMode { get; set; }

		// The default clip has its state too.
		List<AnimationState> States()
		{
			if (clip != null && !_states.Exists(s => s.name == clip.name)) AddClip(clip, clip.name);
			return _states;
		}
		public AnimationState this[string name] { get { return States().Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return States().ToArray().GetEnumerator(); }
		public int GetClipCount() { return States().Count; }
		public void AddClip(AnimationClip clip, string newName)
		{
			_states.RemoveAll(s => s.name == newName);
			_states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode });
		}

		public bool isPlaying { get { return _states.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState other in _states) if (other != state) { other.enabled = false; other.time = 0f; }
			state.enabled = true;
			state.weight = 1f;
			return true;
		}
		public void Stop() { foreach (AnimationState s in _states) { s.enabled = false; s.time = 0f; } }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }

		// No blending is shown: the asked state plays at once, the others of its layer stop.
		public void CrossFade(string animation) { CrossFade(animation, 0.3f); }
		public void CrossFade(string animation, float fadeLength)
		{
			AnimationState state = this[animation];
			if (state == null) return;
			foreach (AnimationState other in _states) if (other != state && other.layer == state.layer) { other.enabled = false; other.weight = 0f; }
			state.enabled = true;
			state.weight = 1f;
		}
		public void Sample() { }

		internal override void EngineAwake() { if (playAutomatically && clip != null) Play(); }
		internal override void OnCloned()
		{
			List<AnimationState> copies = _states.ConvertAll(s => new AnimationState { clip = s.clip, name = s.name, wrapMode = s.wrapMode, speed = s.speed });
			_states.Clear();
			_states.AddRange(copies);
		}
		internal override void Tick(float deltaTime)
		{
			if (!enabled) return;
			foreach (AnimationState s in _states)
			{
				if (!s.enabled) continue;
				s.time += deltaTime * s.speed;
				if ((s.speed < 0 ? s.time <= 0f : s.time >= s.length) && (s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once)) { s.enabled = false; s.time = 0f; }
			}
		}
	}
}
