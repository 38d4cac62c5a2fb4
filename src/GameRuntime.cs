using UnityEngine;

/// <summary>
/// Game state. Each change is sent to every active GameObject as onGamePrepare, onGameStart or
/// onGameOver.
/// </summary>
public class GameRuntime : Singleton<GameRuntime>
{
	public enum State
	{
		PREPARE,
		PLAYING,
		GAMEOVER,
	}

	public State state = State.PREPARE;

	void Awake ()
	{
		new UIDialogManager ();
		Setting.Instance.Load ();
		AdManager.Instance.requestAd ();
	}

	void Start ()
	{
		PrepareGame ();
	}

	void Update ()
	{
		// The back key closes the top dialog first, and asks to quit when none is open.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (UIDialogManager.instance.GetTop () != null) {
				UIDialogManager.instance.OnBackKey ();
			} else {
				GameUtils.AskForQuit ();
			}
		}
	}

	public void PrepareGame ()
	{
		state = State.PREPARE;
		Broadcast ("onGamePrepare");
	}

	public void StartGame ()
	{
		state = State.PLAYING;
		Broadcast ("onGameStart");
	}

	public void GameOver ()
	{
		state = State.GAMEOVER;
		Broadcast ("onGameOver");
		AdManager.Instance.ShowInterstitial ();
	}

	void Broadcast (string message)
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject> ()) {
			go.SendMessage (message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
