/*
 * Runs the start screen: its Panel shows during prepare and hides on start or game over. Its
 * buttons start play, toggle the saved sound setting and its mute mark, open rating, or pick a
 * random avatar.
 */
using UnityEngine;

public class GameStartPanel : UIDialogBase
{
    public GameObject   SoundDisableMark;
    public GameObject	RandomButton;

    private int         randomTimes = 0;

	void Start()
    {
        UpdateUI();
	}

    void onGamePrepare()
    {
        randomTimes = 0;
        Panel.SetActive(true);
        RandomButton.SetActive(true);
    }

    void onGameStart()
    {
        Panel.SetActive(false);
    }

    void onGameOver()
    {
        Panel.SetActive(false);
    }

    void UpdateUI()
    {
        SoundDisableMark.SetActive(!Setting.Instance.SoundEnabled);
    }

    public void onPlay()
    {
        GameRuntime.Instance.StartGame();
    }

    public void onSound()
    {
        Setting.Instance.SoundEnabled = !Setting.Instance.SoundEnabled;
        UpdateUI();
    }

    public void onRate()
    {
        GameUtils.RateGame();
    }

    public void onRandom()
    {
        PlayerController.Instance.SetRandomAvatar();
        ++randomTimes;
        // The fifth press hides the button until the next prepare resets the count.
        if(randomTimes > 4)
        {
            RandomButton.SetActive(false);
        }
    }
	
}
