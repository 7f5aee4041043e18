using UnityEngine;

/// <summary>
/// A commando dropped from a helicopter: it goes to its alert position and dies once, counted as a kill.
/// </summary>
public class SkyDiver : MonoBehaviour {
    public Transform AlertPos;
    public float health = 100;
    public float speed = 20;
    private bool isDead = false;

    void Update() {
        if (AlertPos)
            transform.position = Vector3.MoveTowards(transform.position, AlertPos.position, speed * Time.deltaTime);
    }

    public void damageHit(float damage) {
        if (isDead)
            return;
        health -= damage;
        if (health <= 0) {
            isDead = true;
            KS_GameController.Instance.EnemyDie();
            Destroy(gameObject);
        }
    }
}
