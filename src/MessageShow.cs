using UnityEngine;

/// <summary>
/// Shows one message on screen for a given time, reached through Instance.
/// </summary>
public class MessageShow : MonoBehaviour
{
    private static MessageShow _instance;
    public static MessageShow Instance { get { return _instance; } }

    private string message;
    private float hideTime;

    private void Awake()
    {
        _instance = this;
    }

    public void ShowMessage(string text, float seconds)
    {
        message = text;
        hideTime = Time.time + seconds;
    }

    private void OnGUI()
    {
        if (Time.time < hideTime)
        {
            GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height / 4, 300, 64), message);
        }
    }
}
