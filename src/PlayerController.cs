using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player controller. convert input event to player behaviour in game.
/// </summary>
public class PlayerController : ActorController
{
	public Text scoreLabel;
	public Transform Arrow;

	public static PlayerController Instance {
		get {
			return Singleton<PlayerController>.Instance;
		}
	}

	protected override void Start(){
		base.Start ();
		// Shows the score for the starting size, before any radius change sends onRadiusChanged.
		onRadiusChanged ();
	}

	protected override void Update(){
		base.Update ();
		Vector2 targetDir = GetActor ().TargetDir;
		if (targetDir == Vector2.zero) {
			Arrow.gameObject.SetActive (false);
		} else {
			Arrow.gameObject.SetActive (true);
			// Heading about z from the +x axis; e.g. direction (0, 1) gives 90 degrees.
			Arrow.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * Mathf.Atan2(targetDir.y, targetDir.x));
		}

	}


	// set player target move direction, this method keep player on going to light direction unless stop.
	public void SetDir(Vector2 dir){
		GetActor ().TargetDir = dir;
	}

	public void Reset(){
		GetActor ().Radius = 0.5f;
		// Setting MoveDir also resets the target, so the player stays still until the next SetDir.
		GetActor ().MoveDir = Vector2.zero;// move by target dir
		this.transform.localPosition = new Vector3(0, 0, -1);
		MaterialCache.Reset ();
		SetRandomAvatar ();
	}

	void onRadiusChanged(){
		if (m_actor != null) {
			scoreLabel.text = "Score: " + GetActor().Score;
		}
	}

	void onEatFood(){
		Singleton<SoundManager>.Instance.playSound ("small");
	}

	void onEatEnemy(){
		Singleton<SoundManager>.Instance.playSound ("big");
	}
}
