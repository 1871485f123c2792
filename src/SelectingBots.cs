using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Selects the player's bots with a click or a dragged rectangle, shows the menu of the selection
/// and sends the selected bots where the right button clicks.
/// </summary>
public class SelectingBots : MonoBehaviour
{
    public static List<Bot> selectedBots = new List<Bot>();

    private Vector3 pressPosition;

    private void Update()
    {
        // A destroyed bot leaves the selection.
        selectedBots.RemoveAll(bot => bot == null);

        if (Input.GetMouseButtonDown(0))
        {
            pressPosition = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Select(pressPosition, Input.mousePosition);
        }
        if (Input.GetMouseButtonDown(1))
        {
            Order(Input.mousePosition);
        }
    }

    /// <summary>
    /// A click (both points within 5 pixels) takes the nearest bot within 20 pixels; a drag takes
    /// every bot inside the rectangle.
    /// </summary>
    private void Select(Vector3 from, Vector3 to)
    {
        selectedBots.Clear();
        bool isClick = Vector3.Distance(from, to) < 5;
        float nearest = 20;
        var area = new Rect(Mathf.Min(from.x, to.x), Mathf.Min(from.y, to.y), Mathf.Abs(to.x - from.x), Mathf.Abs(to.y - from.y));

        foreach (var bot in FindObjectsOfType<Bot>())
        {
            if (bot.player != Master.Instance.player || !bot.isClickable)
                continue;
            var point = Camera.main.WorldToScreenPoint(bot.transform.position);
            point.z = 0;
            if (isClick && Vector3.Distance(point, to) <= nearest)
            {
                nearest = Vector3.Distance(point, to);
                selectedBots.Clear();
                selectedBots.Add(bot);
            }
            else if (!isClick && area.Contains(point))
            {
                selectedBots.Add(bot);
            }
        }

        Menus.HideAll();
        var menu = MenuOf(selectedBots);
        if (menu != null)
        {
            menu.Show();
        }
    }

    /// <summary>
    /// The menu of one type, the follow-only menu for mixed types, none for no bots.
    /// </summary>
    private static ClickMenu MenuOf(List<Bot> bots)
    {
        if (bots.Count == 0)
            return null;
        if (bots.Exists(bot => bot.currentType != bots[0].currentType))
            return Menus.MultiMenu;

        switch (bots[0].currentType)
        {
            case BotType.MASTER:
                return Menus.MasterMenu;
            case BotType.GENERIC:
                return Menus.GenericMenu;
            case BotType.MINER:
                return Menus.MinerMenu;
            case BotType.TRACKER:
                return Menus.TrackerMenu;
            default:
                return Menus.WarriorMenu;
        }
    }

    /// <summary>
    /// Sends the selected bots to the ground point under the pointer and marks it.
    /// </summary>
    private void Order(Vector3 screenPoint)
    {
        screenPoint.z = Camera.main.transform.position.y;
        var ground = Camera.main.ScreenToWorldPoint(screenPoint);

        foreach (var bot in selectedBots)
        {
            bot.MoveTo(ground);
        }
        Instantiate(Resources.Load("Prefabs/Props/OrderIndicator"), ground, Quaternion.identity);
    }
}
