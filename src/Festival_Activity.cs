/*
 * One festival as login gives it: its background index and texts, end time, gift purchase index
 * and items, and its material exchanges.
 */
using System;
using System.Collections.Generic;

public class Festival_Activity
{
    public int bg_index;
    public string top_title, top_info_1, top_info_2;
    public string bottom_title, bottom_info_1, bottom_info_2, bottom_info_3;
    public DateTime ending_time;
    /// 1-based
    public int in_app_purchase_index;
    public List<Item_Pack> gift_items = new List<Item_Pack>();
    public bool can_buy_gift;
    public List<Activity_Exchange> exchanges = new List<Activity_Exchange>();
}
