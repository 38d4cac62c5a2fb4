/*
 * Drives the orthographic camera by game state: while PLAYING it tracks the player's x and y at z
 * = -10, and in GAMEOVER it widens steadily. The onGame handlers set a size-3 view at the origin
 * for prepare, restore the size read in Start, and record where the zoom-out begins.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    Camera theCamera;

    float   startGameOverTime;
    float   startGameOverSize = 7;
    float   gamePlaySize      = 7;

    void Start ()
    {
	    theCamera = GetComponent<Camera>();
        gamePlaySize = theCamera.orthographicSize;
    }
	
    void Update()
    {
        switch (GameRuntime.Instance.state)
        {
            case GameRuntime.State.GAMEOVER:
                // Going over at size 7, two seconds later the size is 9.
                theCamera.orthographicSize = (Time.time - startGameOverTime) * 1 + startGameOverSize;
                break;
            case GameRuntime.State.PREPARE:
                break;
            case GameRuntime.State.PLAYING:
                {
                    PlayerController player = PlayerController.Instance;
                    Vector3 pos = player.transform.position;
                    transform.position = new Vector3(pos.x, pos.y, -10);
                }
                break;
        }
    }

    void onGamePrepare()
    {
        theCamera.orthographicSize = 3;
        transform.position = new Vector3(0, 0, -10);
    }

    void onGameStart()
    {
        theCamera.orthographicSize = gamePlaySize;
    }

    void onGameOver()
    {
        startGameOverSize = theCamera.orthographicSize;
        startGameOverTime = Time.time;
    }
}
