/*
 * Shows its Panel only after game over; its button handler restarts through
 * GameRuntime.PrepareGame.
 */
using UnityEngine;

public class GameOverPanel : UIDialogBase
{
    void onGamePrepare()
    {
        Panel.SetActive(false);
    }

    void onGameStart()
    {
        Panel.SetActive(false);
    }

    void onGameOver()
    {
        Panel.SetActive(true);
    }

    public void onClick()
    {
        GameRuntime.Instance.PrepareGame();
    }
}
