// Stand-in for Unity's built-in components (Camera, renderers, 2D colliders, CanvasGroup, Animator,
// audio) and the UI. Nothing is drawn and no sound is heard: a camera only maps viewport points, a
// sprite is a unit square scaled by its object, a collider is a box of its object's scale, and an
// audio source only keeps time. A click on a Button is onClick.Invoke().
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float aspect = 1f;

		/// <summary> The first active camera. </summary>
		public static Camera main { get { return FindObjectOfType<Camera>(); } }

		/// <summary> For an orthographic camera: (0, 0) is the bottom left of the view, (1, 1) its top right. </summary>
		public Vector3 ViewportToWorldPoint(Vector3 a_point)
		{
			Vector3 center = transform.position;
			return new Vector3(center.x + (a_point.x - 0.5f) * 2f * orthographicSize * aspect,
				center.y + (a_point.y - 0.5f) * 2f * orthographicSize, center.z + a_point.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color(1f, 1f, 1f);
		public Bounds bounds { get { return new Bounds { size = transform.lossyScale }; } }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal bool Overlaps(Collider2D a_other)
		{
			Vector3 a = transform.position, b = a_other.transform.position;
			Vector3 size = transform.lossyScale + a_other.transform.lossyScale;
			return Math.Abs(a.x - b.x) * 2f < Math.Abs(size.x) && Math.Abs(a.y - b.y) * 2f < Math.Abs(size.y);
		}
	}

	public class BoxCollider2D : Collider2D { }

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	public class Animator : Behaviour { }

	public class Sprite : Object { }

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string a_name, int a_lengthSamples, int a_channels, int a_frequency, bool a_stream)
		{
			return new AudioClip { name = a_name, length = (float)a_lengthSamples / a_frequency };
		}
	}

	public enum AudioRolloffMode { Logarithmic }

	public class AudioSource : Behaviour
	{
		public int priority = 128;
		public bool ignoreListenerPause, loop, playOnAwake = true;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f;
		public AudioRolloffMode rolloffMode;
		private bool m_playing, m_paused;
		private float m_startTime, m_pauseTime;

		/// <summary> From Play until Stop, or until the clip's length has played unless it loops. </summary>
		public bool isPlaying { get { return m_playing && !m_paused && clip && (loop || Time.time - m_startTime < clip.length); } }

		public void Play()
		{
			m_playing = true;
			m_paused = false;
			m_startTime = Time.time;
		}

		public void Stop() { m_playing = m_paused = false; }

		public void Pause()
		{
			if (!isPlaying)
				return;
			m_paused = true;
			m_pauseTime = Time.time;
		}

		public void UnPause()
		{
			if (!m_paused)
				return;
			m_paused = false;
			m_startTime += Time.time - m_pauseTime;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> m_listeners = new List<UnityAction>();
		public void AddListener(UnityAction a_call) { m_listeners.Add(a_call); }
		public void Invoke() { m_listeners.ForEach(call => call()); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Color color = new Color(1f, 1f, 1f);
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
		public Image image;
	}
}
