/*
 * Runs the activities window. tab_list and panel_list are paired by index: a tab click finds its
 * index, shows only the matching panel and calls that panel's init. On Awake the festival tab
 * shows only while a festival exists and has not ended, every tab gets its click handler, and
 * panel 0 is shown.
 */
using System.Collections.Generic;
using UnityEngine;

/// the activities window: a tab a panel; a tab's click shows that panel alone and has it init
public class Huodong_popmenu_manager : MonoBehaviour
{
    public List<GameObject> tab_list;
    public List<MonoBehaviour> panel_list;
    public GameObject festival_tab;

    void Awake()
    {
        // Checked only when the window wakes, so a festival ending while the window is open keeps
        // its tab until the window is built again.
        festival_tab.SetActive(Game_Data.festival_activity != null && Game_Data.festival_activity.ending_time > System.DateTime.Now);

        for (int i = 0; i < tab_list.Count; ++i)
        {
            MyButton.Get(tab_list[i]).onClick = tab_click;
            Common.setButtonEventListener(tab_list[i]);
        }

        show_panel(0);
    }

    void tab_click(GameObject tab)
    {
        show_panel(tab_list.IndexOf(tab));
    }

    /// jieri_manager inits itself in OnEnable
    void show_panel(int index)
    {
        for (int i = 0; i < panel_list.Count; ++i)
        {
            panel_list[i].gameObject.SetActive(i == index);
        }

        MonoBehaviour panel = panel_list[index];
        // Only these panel types get init here; duihuan gets none, and jieri handles its own.
        if (panel is chengzhang_manager) (panel as chengzhang_manager).init();
        if (panel is danbi_manager) (panel as danbi_manager).init();
        if (panel is denglu_manager) (panel as denglu_manager).init();
        if (panel is leiji_manager) (panel as leiji_manager).init();
        if (panel is quanmin_manager) (panel as quanmin_manager).init();
        if (panel is shouchong_manager) (panel as shouchong_manager).init();
    }
}
