// Stand-in for Unity's built-in assets and components: text, sound, sprites, renderers, the Animator,
// and plain 2D physics (gravity and trigger overlaps of boxes). Nothing is drawn or heard: each keeps
// the state that the game sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string m_Text;
		public TextAsset(string text) { m_Text = text; }
		public string text { get { return m_Text; } }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		internal static readonly byte[] BlankPng = System.Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public int width { get; private set; }
		public int height { get; private set; }
		/// <summary>
		/// SetPixel and Apply store nothing in this stub, unlike Unity, where they write and upload
		/// the texture's pixels.
		/// </summary>
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
		/// <summary>Takes a PNG: only its size is read.</summary>
		public bool LoadImage(byte[] data)
		{
			// Only the width and height in the PNG header are read, and no pixels are decoded.
			// Data that is not PNG returns false here, while Unity's LoadImage also loads JPG
			// data.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class Renderer : Component
	{
		[SerializeField] int m_iSortingOrder;
		public int sortingOrder { get { return m_iSortingOrder; } set { m_iSortingOrder = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public class TextMesh : Component
	{
		[SerializeField] string m_Text = string.Empty;
		[SerializeField] Color m_Color = Color.white;
		public string text { get { return m_Text; } set { m_Text = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_bLoop;
		bool m_bPlaying;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool loop { get { return m_bLoop; } set { m_bLoop = value; } }
		/// <summary>
		/// Stays true from Play until Stop, even for a clip that does not loop. Unity clears
		/// isPlaying when a clip ends.
		/// </summary>
		public bool isPlaying { get { return m_bPlaying && m_Clip != null; } }
		public void Play() { m_bPlaying = true; }
		public void Stop() { m_bPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip != null) Host.Sound(clip.name);
		}
	}

	/// <summary>An animator controller as the host describes it: states with a length and events.</summary>
	public class RuntimeAnimatorController : Object
	{
		internal sealed class State
		{
			public float m_fLength;
			public bool m_bLoop;
			public List<KeyValuePair<float, string>> m_Events = new List<KeyValuePair<float, string>>();
		}

		internal readonly Dictionary<string, State> m_States = new Dictionary<string, State>();
		public string defaultState;

		/// <summary>Not in Unity: the host's description of a clip. Each event is (time in seconds, function name).</summary>
		public RuntimeAnimatorController AddState(string name, float length, bool loop, params object[] events)
		{
			State s = new State { m_fLength = length, m_bLoop = loop };
			for (int i = 0; i + 1 < events.Length; i += 2)
				s.m_Events.Add(new KeyValuePair<float, string>(System.Convert.ToSingle(events[i]), (string)events[i + 1]));
			m_States[name] = s;
			if (defaultState == null) defaultState = name;
			return this;
		}
	}

	// Plays the default state when enabled; sends each event of the playing state to its GameObject
	// (SendMessage) when the state's time passes it, as Unity fires animation events.
	public class Animator : Behaviour
	{
		[SerializeField] RuntimeAnimatorController m_Controller;
		[SerializeField] float m_fSpeed = 1f;
		string m_szState;
		float m_fTime;
		bool m_bStarted;

		public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }
		public float speed { get { return m_fSpeed; } set { m_fSpeed = value; } }
		/// <summary>Not in Unity: the state playing now (the host shows it).</summary>
		public string currentState { get { return m_szState; } }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			if (m_Controller == null || !m_Controller.m_States.ContainsKey(stateName)) return;
			if (stateName == m_szState && float.IsNegativeInfinity(normalizedTime)) return;
			m_szState = stateName;
			m_fTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * m_Controller.m_States[stateName].m_fLength;
			m_bStarted = m_fTime == 0f;
		}

		internal override void EngineEnable()
		{
			m_szState = null;
			if (m_Controller != null && m_Controller.defaultState != null) Play(m_Controller.defaultState, -1, 0f);
		}

		internal override void EngineUpdate(float fDeltaTime)
		{
			if (m_szState == null) return;
			RuntimeAnimatorController.State s = m_Controller.m_States[m_szState];
			string szState = m_szState;
			float t0 = m_fTime, t1 = m_fTime + fDeltaTime * m_fSpeed;
			bool bFirst = m_bStarted;
			m_bStarted = false;
			if (s.m_bLoop && s.m_fLength > 0f)
			{
				while (t1 >= s.m_fLength && szState == m_szState)
				{
					Fire(s, t0, s.m_fLength, bFirst);
					if (szState != m_szState || !isActiveAndEnabled) return;
					bFirst = true;
					t0 = 0f;
					t1 -= s.m_fLength;
				}
				m_fTime = t1;
				Fire(s, t0, t1, bFirst);
			}
			else
			{
				m_fTime = Math.Min(t1, s.m_fLength);
				Fire(s, t0, m_fTime, bFirst);
			}
		}

		void Fire(RuntimeAnimatorController.State s, float t0, float t1, bool bFromStart)
		{
			string szState = m_szState;
			foreach (KeyValuePair<float, string> e in s.m_Events.ToArray())
			{
				if ((e.Key > t0 || (bFromStart && e.Key == t0)) && e.Key <= t1)
				{
					gameObject.SendMessage(e.Value);
					if (szState != m_szState || !isActiveAndEnabled) return;
				}
			}
		}
	}

	public class Collider2D : Behaviour
	{
		[SerializeField] bool m_bTrigger;
		public bool isTrigger { get { return m_bTrigger; } set { m_bTrigger = value; } }
	}

	public class BoxCollider2D : Collider2D
	{
		[SerializeField] Vector2 m_Size = new Vector2(1f, 1f);
		public Vector2 size { get { return m_Size; } set { m_Size = value; } }

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
			float hw = (Math.Abs(m_Size.x * sa.x) + Math.Abs(other.m_Size.x * sb.x)) / 2f;
			float hh = (Math.Abs(m_Size.y * sa.y) + Math.Abs(other.m_Size.y * sb.y)) / 2f;
			// Boxes are treated as axis-aligned and their rotation is ignored, unlike Unity's
			// BoxCollider2D.
			return Math.Abs(a.x - b.x) < hw && Math.Abs(a.y - b.y) < hh;
		}
	}

	public class Rigidbody2D : Component
	{
		[SerializeField] float m_fGravityScale = 1f;
		public Vector2 velocity;
		public float gravityScale { get { return m_fGravityScale; } set { m_fGravityScale = value; } }
	}

	public static class Physics2D
	{
		static readonly Vector2 s_Gravity = new Vector2(0f, -9.81f);
		static readonly HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>> s_Touching = new HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>>();

		// Moves every body by its velocity under gravity; a trigger pair that begins to overlap sends
		// OnTriggerEnter2D to both objects (a pair needs a body on one side, as in Unity).
		internal static void Step(float dt)
		{
			List<BoxCollider2D> pColliders = new List<BoxCollider2D>();
			List<BoxCollider2D> pMoving = new List<BoxCollider2D>();
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null && dt > 0f)
				{
					body.velocity = body.velocity + s_Gravity * (body.gravityScale * dt);
					go.transform.position = go.transform.position + (Vector3)(body.velocity * dt);
				}
				foreach (Component c in go.m_Components)
				{
					BoxCollider2D box = c as BoxCollider2D;
					if (box == null || !box.enabled) continue;
					pColliders.Add(box);
					if (body != null) pMoving.Add(box);
				}
			}
			HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>> pNow = new HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>>();
			foreach (BoxCollider2D a in pMoving)
				foreach (BoxCollider2D b in pColliders)
				{
					// Pairs where neither box is a trigger are skipped. Solid boxes pass through
					// each other and never get OnCollisionEnter2D, unlike Unity's 2D physics.
					if (a == b || (!a.isTrigger && !b.isTrigger)) continue;
					if (pMoving.Contains(b) && a.GetHashCode() > b.GetHashCode()) continue;
					if (!a.isActiveAndEnabled || !b.isActiveAndEnabled || !a.Overlaps(b)) continue;
					KeyValuePair<BoxCollider2D, BoxCollider2D> pair = new KeyValuePair<BoxCollider2D, BoxCollider2D>(a, b);
					pNow.Add(pair);
					if (s_Touching.Contains(pair)) continue;
					a.gameObject.SendMessage("OnTriggerEnter2D", b);
					if (a.isActiveAndEnabled && b.isActiveAndEnabled) b.gameObject.SendMessage("OnTriggerEnter2D", a);
				}
			// The touching set only stops a pair from entering again while it still overlaps.
			// OnTriggerStay2D and OnTriggerExit2D, which Unity sends, never happen here.
			s_Touching.Clear();
			s_Touching.UnionWith(pNow);
		}
	}
}
