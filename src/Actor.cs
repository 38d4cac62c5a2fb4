using UnityEngine;

/// <summary>
/// Actor. include player/npc/food three types
/// </summary>
public class Actor : MonoBehaviour {

	private enum State
	{
		STOP,
		MOVING,
	}

	private State state = State.MOVING;
	private float m_radius = 0.5f;
	private Vector2 m_moveDir = Vector2.zero;
	protected Vector2 targetDir = Vector2.zero;// player is set by mouse/touch, NPC is set by AI

	// maximum angle each second
	public float MaxDirChange = 1.0f;


	public Vector2 TargetDir {
		get{
			return targetDir;
		}
		set{
			// Stored as a unit vector so steering compares like with like; a zero vector stays
			// zero.
			targetDir = value.normalized;
		}
	}

	public float Radius{
		get{
			return m_radius;
		}
		set{
			// Stops a running scale tween so it cannot overwrite the scale set below.
			TweenCompositor.StopTweens(gameObject);
			m_radius = value;
			SendMessage("onRadiusChanged",SendMessageOptions.DontRequireReceiver);// just for UI component show logic
			transform.localScale = Vector3.one * m_radius * 2.0f;
		}
	}

	// set radius by tween
	public void TweenSetRadius(float radius){
		// The radius changes at once for collisions and score; only the visible scale catches up
		// over 0.1 s.
		m_radius = radius;
		SendMessage("onRadiusChanged",SendMessageOptions.DontRequireReceiver);
		TweenCompositor tween = new TweenCompositor ();
		tween.ScaleTo(0.1f, Vector3.one * m_radius * 2.0f);
		tween.Apply (gameObject);
	}

	public int Score{
		get {
			// Score follows area: radius 0.5 gives 25 and radius 1 gives 100, truncated to an int.
			return (int)(m_radius * m_radius * 100.0f);
		}
	}

	public void Start(){
		Radius = m_radius;
	}

	public float Speed{
		get {
			// Bigger actors are slower: radius 0.5 moves 8 units per second and radius 2 moves 2.
			// Radius must stay above zero.
			return 4.0f / m_radius;
		}
	}

	public Vector2 MoveDir{
		get{
			return m_moveDir;
		}

		set{
			m_moveDir = value;
			// The target follows too, so the steering below does not turn the actor back.
			targetDir = value;
			m_moveDir.Normalize();
		}
	}

	
	void FixedUpdate ()
	{
		if (state == State.MOVING) {
			if (m_moveDir != Vector2.zero) {
				Vector3 localPos = transform.localPosition;
				float offset = Time.fixedDeltaTime * Speed;
				localPos.x += m_moveDir.x * offset;
				localPos.y += m_moveDir.y * offset;
				localPos.z = -m_radius;				// for LOD in z axis(display order in z)
				transform.localPosition = localPos;
				// Clamped after every step, so the whole circle stays inside the map.
				Singleton<GameMap>.Instance.LimitActor(this);
			}


            // smooth player direction, avoid direction changed to suddenly
			if(m_moveDir != targetDir){
				Vector2 delta = targetDir - m_moveDir;

				// MaxDirChange limits how far the unit direction may shift per second; e.g. 1.0 at
				// 0.02 s allows 0.02 per step.
				float maxDelta = Time.fixedDeltaTime * MaxDirChange;
				float len = delta.magnitude;
				if(len > maxDelta){
					delta *= maxDelta / len;
				}
				// Normalized again so turning never changes speed.
				m_moveDir = (m_moveDir + delta).normalized;
			}
		}
	}

	void EatFood(Actor food){
		// Each food adds a fixed area: radius 0.5 becomes sqrt(0.26), about 0.51.
		TweenSetRadius (Mathf.Sqrt (Radius * Radius + 0.01f));
		Singleton<ActorManager>.Instance.RemoveActor (food);
		SendMessage ("onEatFood",SendMessageOptions.DontRequireReceiver);
	}

	void OnTriggerEnter2D(Collider2D other) {
        
        // it is impossible for npc, npc can't escape map
        // so if i can handle food eat in OnTriggerEnter2D
        // and handle npc eat in OnTriggerStay2D
        // can reduce 50% of the time
		Actor actor = other.GetComponent<Actor> ();
		if (actor == null) {
			return;
		}

		if (other.tag == "Food") {
			EatFood(actor);
			return;
		}
	}

	void OnTriggerStay2D(Collider2D other) {

		Actor actor = other.GetComponent<Actor> ();
		if (actor == null) {
			return;
		}

        
        // it is impossible for npc, npc can't escape map
        // so if i can handle food eat in OnTriggerEnter2D
        // and handle npc eat in OnTriggerStay2D
        // can reduce 50% of the time
		if (other.tag == "Food") {
			// Food that is already overlapping is eaten here as well, not only on entry.
			EatFood(actor);
			return;
		}

		Vector2 src = new Vector2 (transform.localPosition.x, transform.localPosition.y);
		Vector2 target = new Vector2 (other.transform.localPosition.x, other.transform.localPosition.y);
		float dist = Vector2.Distance(src, target);

        // is this ok to waste this little time?
		if (Radius > actor.Radius && Radius - actor.Radius*0.2f > dist) {
			// Areas add: radii 2 and 1 give sqrt(5), about 2.24.
			TweenSetRadius(Mathf.Sqrt (Radius * Radius + actor.Radius*actor.Radius));
			Singleton<ActorManager>.Instance.RemoveActor (actor);
			SendMessage ("onEatEnemy",SendMessageOptions.DontRequireReceiver);
		}
	}


}
