using UnityEngine;

/// <summary>
/// Marks the loading screen; while one is in the scene the exit prompt is not offered.
/// </summary>
public class Loading : MonoBehaviour {
}
