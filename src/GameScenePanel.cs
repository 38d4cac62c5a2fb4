/*
 * Shows its Panel only between game start and game over.
 */
using UnityEngine;

public class GameScenePanel : UIDialogBase
{
    void onGamePrepare()
    {
        Panel.SetActive(false);
    }

    void onGameStart()
    {
        Panel.SetActive(true);
    }

    void onGameOver()
    {
        Panel.SetActive(false);
    }
}
