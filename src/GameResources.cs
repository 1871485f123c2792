/*
 * Holds the player's energy, organics and scrap as a scene-wide singleton, draws them at the
 * screen's right edge, and reacts each frame to shortages. Negative energy switches off bots under
 * the same root, except those whose name contains King, and organics at or below zero load the
 * Game Over scene.
 */
using UnityEngine;

public class GameResources : MonoBehaviour
{
    public float energy;
    public float organics;
    public int scrap;

    public Texture2D oilIcon;
    public Texture2D energyIcon;
    public Texture2D metalIcon;

    public GUISkin guiSkin;

    private static GameResources _instance;
    /// <summary>
    /// Null until this object's Awake has run; if several instances wake, the last one wins.
    /// </summary>
    public static GameResources Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        if (energy < 0)
        {
            var bots = transform.root.GetComponentsInChildren<Bot>();
            int i = 0;
            // The loop exits once energy is no longer negative or every bot has been passed. The index
            // advances past every bot, including the skipped "King" bots.
            while (Instance.energy < 0 && i < bots.Length)
            {
                if (!bots[i].name.Contains("King"))
                {
                    bots[i].TurnOff();
                }
                i++;
            }
        }

        if (organics <= 0)
        {
            Application.LoadLevel("Game Over");
        }
    }

    private void OnGUI()
    {
        GUI.skin = guiSkin;
        // Rows sit at 3/9, 4/9 and 5/9 of the screen height in integer pixels, which is 300, 400
        // and 500 on a 900-pixel screen.
        GUI.DrawTexture(new Rect(Screen.width - 150, 3*Screen.height/9, 64, 64), energyIcon, ScaleMode.ScaleToFit);
        GUI.DrawTexture(new Rect(Screen.width - 150, 4*Screen.height/9, 64, 64), oilIcon, ScaleMode.ScaleToFit);
        GUI.DrawTexture(new Rect(Screen.width - 150, 5*Screen.height/9, 64, 64), metalIcon, ScaleMode.ScaleToFit);

        GUI.Label(new Rect(Screen.width - 80, 3*Screen.height/9, 80, 64), energy.ToString());
        // Organics grow by fractions, so they are shown cut to a whole number.
        GUI.Label(new Rect(Screen.width - 80, 4 * Screen.height / 9, 80, 64), ((int)organics).ToString());
        GUI.Label(new Rect(Screen.width - 80, 5 * Screen.height / 9, 80, 64), scrap.ToString());
    }
}
