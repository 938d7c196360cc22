// Stand-in for the Unity engine's physics, rendering, animation and sound components: plain data,
// nothing is simulated, drawn or played. The host says when two objects touch.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1f;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class BoxCollider : Component
	{
		public Vector3 size = Vector3.one;
	}

	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
	}

	public class SpriteRenderer : Behaviour
	{
		public Color color = Color.white;
	}

	// Remembers the last state played and the last trigger set.
	public class Animator : Behaviour
	{
		public string lastPlayed;
		public string lastTrigger;
		public void Play(string stateName) { lastPlayed = stateName; }
		public void SetTrigger(string name) { lastTrigger = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}
}
