/*
 * Declares an empty subclass of the generic Singleton base for itself.
 */
using UnityEngine;

public class GameControllerSingleton : Singleton<GameControllerSingleton> {
}
