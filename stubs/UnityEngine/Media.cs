// Stand-in for the game engine, not a rebuild: looks, text, sound and animation as plain state that runs
// on game time. Nothing is drawn or heard.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;
		public float time;
		double startedAt = double.MaxValue;

		public void Play() => PlayDelayed(0);

		public void PlayDelayed(float delay) => startedAt = EngineHost.time + delay;

		// Playing from the start time on, while the rest of the clip's length runs.
		public bool isPlaying => clip != null && EngineHost.time >= startedAt && EngineHost.time < startedAt + clip.length - time;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public WrapMode wrapMode;
	}

	public class Animation : Component, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		AnimationState playing;
		double playedAt;
		public AnimationClip clip;

		public void AddClip(AnimationClip clip, string newName) =>
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });

		public AnimationState this[string name] => states.Find(s => s.name == name);

		public IEnumerator GetEnumerator() => states.GetEnumerator();

		public bool Play()
		{
			CrossFade(states.Find(s => s.clip == clip)?.name, 0);
			return playing != null;
		}

		/// <summary>
		/// fadeLength is ignored and the switch is immediate; Unity blends over that many seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength)
		{
			playing = this[animation];
			playedAt = EngineHost.time;
		}

		public bool IsPlaying(string name) =>
			playing != null && playing.name == name &&
			(playing.wrapMode == WrapMode.Loop || (EngineHost.time - playedAt) * playing.speed < playing.clip.length);
	}
}
