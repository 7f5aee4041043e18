using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message box of the end-of-level screen.
/// </summary>
public class MessageBoxSady : MonoBehaviour {
    public Text message;

    public void UpdateMessage(string msg) {
        message.text = msg;
    }
}
