/*
 * Base for panels with item icons: init gives every Info_value child a click that puts the item's
 * name and the amount held into the tip.
 */
using UnityEngine;

/// the panels' base: item icons that show their item on a click
public class Icon_container : MonoBehaviour
{
    public void init()
    {
        foreach (Info_value icon in GetComponentsInChildren<Info_value>())
        {
            MyButton.Get(icon.gameObject).onClick = show_item_info;
            Common.setButtonEventListener(icon.gameObject);
        }
    }

    public void show_item_info(GameObject icon)
    {
        Info_value info = icon.GetComponent<Info_value>();
        Game_Data.Warehouse stock = Game_Data.warehouse_stock;
        // Indexed by class_index: 2 materials, 3 items, 4 totems, 5 fish; 0 and 1 have no stock.
        // The five_star icon (5, 46) reads fish[46] and shows "Fish 46, you hold 0".
        Game_Data.Stock[] stock_by_class = { null, null, stock.materials, stock.items, stock.totems, stock.fish };
        string held = stock_by_class[info.class_index][info.type_index].ToString();

        Common.tip(item_text(info.class_index, info.type_index) + ", "
            + Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Tip, "held", held));
    }

    public static string item_text(int class_index, int type_index)
    {
        return Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Tip, "item_" + class_index, type_index.ToString());
    }
}
