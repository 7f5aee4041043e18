/*
 * Holds a public GameController field named GameC and has no behaviour.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
    public GameController GameC;
}
