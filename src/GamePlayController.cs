using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mission's HUD, score and rewards. The level ends once, won or lost: the keys the end-of-level
/// screen reads are written and the menu scene is loaded.
/// </summary>
public class GamePlayController : MonoBehaviour {
    public static bool isOver;
    public Text messageTitle;
    public Text messageText;
    public int score;
    public int bonus;
    public int headShotBonus = 50;
    public int cashReward;
    public int goldReward;
    public int xpReward;

    public void ShowMessage(string title, string text) {
        messageTitle.text = title;
        messageText.text = text;
    }

    public void getHitPoint(string tag) {
        if (tag.Equals("Head"))
            bonus += headShotBonus;
    }

    public void PlayerDead() {
        EndLevel("GameOver");
    }

    public void LevelComplete() {
        EndLevel("GameUp");
    }

    void EndLevel(string status) {
        if (isOver)
            return;
        isOver = true;
        PlayerPrefs.SetString("GameStatus", status);
        PlayerPrefs.SetInt("PlayerGameScore", score);
        PlayerPrefs.SetInt("LevelBonus", bonus);
        if (status.Equals("GameUp")) {
            PlayerPrefs.SetInt("CashReward", cashReward);
            PlayerPrefs.SetInt("GoldReward", goldReward);
            PlayerPrefs.SetInt("XpReward", xpReward);
        }
        // Build index 1 is the menu scene, which opens the end-of-level screen.
        Application.LoadLevel(1);
    }
}
