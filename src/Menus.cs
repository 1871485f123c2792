/*
 * Collects the one instance of each menu type found at Start into static fields and a list, so any
 * code can reach a menu or hide them all at once.
 */
using System.Collections.Generic;
using Assets.Scripts.Click_actions;
using UnityEngine;

public class Menus : MonoBehaviour
{
    private static List<ClickMenu> menus;
    public static MasterClickMenu MasterMenu;
    public static WarriorClickMenu WarriorMenu;
    public static GenericClickMenu GenericMenu;
    public static MinerClickMenu MinerMenu;
    public static MultiClickMenu MultiMenu;
    public static TrackerClickMenu TrackerMenu;

    private void Start()
    {
        menus = new List<ClickMenu>();
        MasterMenu = FindObjectOfType<MasterClickMenu>();
        WarriorMenu = FindObjectOfType<WarriorClickMenu>();
        MultiMenu = FindObjectOfType<MultiClickMenu>();
        GenericMenu = FindObjectOfType<GenericClickMenu>();
        MinerMenu = FindObjectOfType<MinerClickMenu>();
        // FindObjectOfType gives null when the scene has no such menu, and HideAll skips those
        // entries.
        TrackerMenu = FindObjectOfType<TrackerClickMenu>();

        menus.Add(MasterMenu);
        menus.Add(WarriorMenu);
        menus.Add(MultiMenu);
        menus.Add(GenericMenu);
        menus.Add(MinerMenu);
        menus.Add(TrackerMenu);
    }

    /// <summary>
    /// Needs this component's Start to have run, since the list is created there.
    /// </summary>
    public static void HideAll()
    {
        foreach (var menu in menus)
        {
            if (menu != null)
                menu.Hide();
        }
    }
}
