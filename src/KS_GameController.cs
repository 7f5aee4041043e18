using UnityEngine;

/// <summary>
/// Level manager of the mission scene: which player plays, the kills, and when the level is won.
/// </summary>
public class KS_GameController : Singleton<KS_GameController> {
    public enum PlayerType { FPS, Tank }
    public PlayerType playerType;

    [System.Serializable]
    public class TankControls {
        public GameObject player;
    }

    [System.Serializable]
    public class Controls {
        public TankControls tankControls;
    }

    public Controls controls;
    public GamePlayController ref_GamePlayController;
    // The enemies to bring down to win the level, and the score each kill gives.
    public int levelEnemies;
    public int killScore = 100;
    public int enemiesKilled;

    public void EnemyDie() {
        enemiesKilled++;
        ref_GamePlayController.score += killScore;
        if (enemiesKilled >= levelEnemies)
            ref_GamePlayController.LevelComplete();
    }

    // The special helicopter is down: the level is won.
    public void HeliDestroy() {
        ref_GamePlayController.LevelComplete();
    }
}
