/*
 * Root of the UI. Awake registers it as Define.UI_Root_mngr and shows gold and diamonds; the add_
 * methods change Game_Data and refresh those texts. Popmenus are loaded by prefab path, parented
 * to the root and tracked so close_all_popmenus can destroy them together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// the UI root: top bar, tip, blocker and the open popmenus
public class UI_Root_manager : MonoBehaviour
{
    public Text gold_txt, diamond_txt, tip_txt;
    public GameObject blocker;

    private List<GameObject> popmenus = new List<GameObject>();

    void Awake()
    {
        Define.UI_Root_mngr = this;
        reloading_data();
    }

    public void add_gold(int amount)
    {
        Game_Data.gold += amount;
        reloading_data();
    }

    public void add_diamond(int amount)
    {
        Game_Data.diamond += amount;
        reloading_data();
    }

    public void blocker_on()
    {
        blocker.SetActive(true);
    }

    public void blocker_off()
    {
        blocker.SetActive(false);
    }

    public T open_popmenu_and_get_manager<T>(Define.UI_popmenu popmenu, bool flag_1, bool flag_2, bool flag_3)
    {
        // Loads "Prefabs/UI/Popmenu/" plus the enum name, so Huodong_popmenu must be registered
        // under that path first; T is read from the new instance's own object.
        GameObject menu = Instantiate(Resources.Load("Prefabs/UI/Popmenu/" + popmenu) as GameObject);
        menu.transform.SetParent(transform);
        popmenus.Add(menu);
        return menu.GetComponent<T>();
    }

    public void close_all_popmenus()
    {
        foreach (GameObject menu in popmenus)
        {
            Destroy(menu);
        }
        // Clears after destroying so the list no longer refers to destroyed menus.
        popmenus.Clear();
    }

    public void reloading_data()
    {
        gold_txt.text = Game_Data.gold.ToString();
        diamond_txt.text = Game_Data.diamond.ToString();
    }
}
