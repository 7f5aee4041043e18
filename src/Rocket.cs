/*
 * Moves forward at 150 units per second, self-destructing after timeOut seconds.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {

    public float timeOut = 4F;

void Start()
{
    Destroy(gameObject, timeOut);
}

void Update() {
    transform.Translate(new Vector3(0, 0, 1) * Time.deltaTime * 150);
}
}
