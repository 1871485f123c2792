/*
 * Base for the pop-up button menus: subclasses add prefabs to buttons, Start clones each into
 * guiButtons as a hidden child with a link back to this menu, and Show and Hide toggle the clones.
 * While bots are selected, Update places the buttons in a row beneath the average screen position
 * of the selection.
 */
using System.Collections.Generic;
using Assets.Scripts.Click_actions;
using UnityEngine;

public class ClickMenu : MonoBehaviour
{
    public List<ClickButton> buttons;
    public List<ClickButton> guiButtons;

    private Vector3 guiLocation;

    private void Awake()
    {
        buttons = new List<ClickButton>();
        guiButtons = new List<ClickButton>();
    }

    public void Start()
    {
        foreach (var button in buttons)
        {
            // Clones keep the prefab order, so guiButtons[i] matches buttons[i]; subclasses bind
            // handlers by this index.
            var newButton = Instantiate(button) as ClickButton;
            newButton.transform.parent = gameObject.transform;
            newButton.gameObject.SetActive(false);
            newButton.menu = this;
            guiButtons.Add(newButton);
        }
    }

    public void Update()
    {
        // With nothing selected the buttons keep their last place, and the average below would
        // divide by a count of zero.
        if (SelectingBots.selectedBots.Count == 0)
        {
            return;
        }
        for (int i = 0; i < guiButtons.Count; i++)
        {
            GUITexture texture = guiButtons[i].GetComponent<GUITexture>();
            Vector3 center = new Vector3();
            foreach (var selectedBot in SelectingBots.selectedBots)
            {
                center += Camera.main.WorldToScreenPoint(selectedBot.transform.position);
            }
            center /= SelectingBots.selectedBots.Count;
            // Positions are screen fractions: a centre of (960, 540) on a 1920x1080 screen puts
            // button 2 at (0.66, 0.40).
            guiLocation = new Vector3(center.x / Screen.width + 0.08f * i, center.y / Screen.height - 0.10f);
            texture.transform.position = new Vector3(center.x / Screen.width + 0.08f*i, center.y / Screen.height-0.10f);
        }
    }

    public void Show()
    {

        Vector3 center = new Vector3();
        foreach (var selectedBot in SelectingBots.selectedBots)
        {
            center += Camera.main.WorldToScreenPoint(selectedBot.transform.position);
        }
        center /= SelectingBots.selectedBots.Count;
        for (int i = 0; i < guiButtons.Count; i++)
        {
            var button = guiButtons[i];
            button.gameObject.SetActive(true);
            GUITexture texture = button.GetComponent<GUITexture>();
            // Gives each button a 64-pixel icon centred on its position.
            texture.pixelInset = new Rect(-32, -32, 64, 64);
        }
    }

    public void Hide()
    {
        foreach (var button in guiButtons)
        {
            button.gameObject.SetActive(false);
        }
    }
}
