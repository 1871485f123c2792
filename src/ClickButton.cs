/*
 * Runs its bound handlers on click, then hides the menu that created it.
 */
using System;
using UnityEngine;

public class ClickButton : MonoBehaviour
{
    public EventHandler action;
    public ClickMenu menu;
    private void OnMouseDown()
    {
        action(null, null);
        menu.Hide();
    }
}
