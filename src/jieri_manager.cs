/*
 * Drives a timed activity panel. Start wires the buy and info buttons, instantiates a background
 * prefab chosen by festival_activity.bg_index and fills its texts, then shows the remaining time
 * every frame. When the time runs out, all pop menus close and Huodong_popmenu opens. Each time
 * the object is enabled, init binds the gift slots and rebuilds the exchange rows from
 * Game_Data.festival_activity. Buying grants gift_items after a server reply or after
 * purchase_mngr reports success, while exchange rows spend warehouse materials on a reward once
 * the server replies; Define.has_call_back is cleared while any request is outstanding so repeated
 * taps are ignored.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class jieri_manager : Icon_container {
    public Activity_purchase purchase_mngr;
    public Info_value reward_request_img;
    public GameObject gift_totem_obj;
    /// <summary>
    /// Parallel to gift_info and to festival_activity.gift_items: init writes slot i from gift item
    /// i, so both lists need at least as many entries as gift_items.
    /// </summary>
    public List<Text> gift_item_amount_txt;
    public List<Info_value> gift_info;
    public GameObject buy_btn;

    public RectTransform reward_rect, main_bg_rect;
    public Transform bg_container;

    public Text timer_txt;
    /// <summary>
    /// Row prefab, loaded the first time fill_grid needs a new row and reused for every later one.
    /// </summary>
    private GameObject reward_element;
    /// <summary>
    /// Pool of row instances: rows are created only when the pool is short, and surplus rows are
    /// hidden rather than destroyed.
    /// </summary>
    private List<GameObject> reward_list = new List<GameObject>();

    private Liberty_Bg bg_mngr;

    // Use this for initialization
    void Start () {
        Common.setButtonEventListener (buy_btn);
        MyButton.Get (buy_btn).onClick -= buy_gift;
        // The assignment replaces any handler already on the button, so a repeated Start still
        // leaves exactly one buy handler.
        MyButton.Get (buy_btn).onClick = buy_gift;
        MyButton.Get (gift_totem_obj).onClick = show_item_info;
        Common.setButtonEventListener (gift_totem_obj);

        // The resource path is built from bg_index, so a prefab has to exist for every index the
        // activity data can hold; the instance is parented under bg_container.
        GameObject bg = Instantiate (Resources.Load ("Prefabs/UI/Activity/activity_bg_" + Game_Data.festival_activity.bg_index.ToString()) as GameObject);
        bg.transform.SetParent (bg_container);
        bg_mngr = bg.GetComponent<Liberty_Bg> ();

        bg_mngr.title_top.text = Game_Data.festival_activity.top_title;
        bg_mngr.info_top_1.text = Game_Data.festival_activity.top_info_1;
        bg_mngr.info_top_2.text = Game_Data.festival_activity.top_info_2;
        bg_mngr.title_bottom.text = Game_Data.festival_activity.bottom_title;
        bg_mngr.info_bottom_1.text = Game_Data.festival_activity.bottom_info_1;
        bg_mngr.info_bottom_2.text = Game_Data.festival_activity.bottom_info_2;
        bg_mngr.info_bottom_3.text = Game_Data.festival_activity.bottom_info_3;

        refresh_timer ();
    }

    // Update is called once per frame
    void Update () {
        refresh_timer ();
    }

    private void refresh_timer() {
        // Compares the local clock with ending_time; a zero or negative span means the activity is
        // over.
        TimeSpan time_span = Game_Data.festival_activity.ending_time - System.DateTime.Now;
        if (time_span.TotalSeconds <= 0) {
            // On expiry the pop menus are swapped and the method returns before it touches
            // timer_txt.
            Define.UI_Root_mngr.close_all_popmenus ();
            Define.UI_Root_mngr.open_popmenu_and_get_manager<Huodong_popmenu_manager> (Define.UI_popmenu.Huodong_popmenu, true, true, false);
            return;
        }

        if (time_span.TotalDays >= 1.0f) {
            // Whole days are truncated, so 2 days 23 hours shows "2".
            timer_txt.text = Language_manager.get_value_with_inserted_parameter_value (Define.string_type.Activity, "remain_days", ((int)time_span.TotalDays).ToString ());
        } else {
            // Below one day TimeSpan.ToString has no day part, so the first eight characters are
            // hh:mm:ss; 5 h 3 min 9.25 s gives "05:03:09.2500000", which is cut to "05:03:09".
            timer_txt.text = Language_manager.get_value_with_inserted_parameter_value (Define.string_type.Activity, "remain_time", time_span.ToString ().Substring (0, 8));
        }
    }

    void OnEnable() {
        init ();
    }

    void buy_gift(GameObject btn_obj) {
        // Ignored while another request is still waiting for its reply.
        if (!Define.has_call_back) {
            return;
        }

        // The kMyGame channel bypasses purchase_mngr and asks the server with action 1200
        // directly; the gift is granted in test_buy when the reply arrives.
        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kMyGame) {
            Define.has_call_back = false;
            ActionParam param = new ActionParam ();
            param["ID"] = Game_Data.festival_activity.in_app_purchase_index;
            NetWriter.SetUrl (GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
            Net.Instance.Send (1200, test_buy, param, true);
            TimeOutManager.getInstance ().start_timer ();
        } else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide ||
            GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA) {
            // Other channels go through purchase_mngr, which receives in_app_purchase_index minus
            // one; only the success callback differs between the kWide channels and the rest.
            purchase_mngr.success_call_back = zaldevex_buy_callback;
		    purchase_mngr.apply_buy_activity (Game_Data.festival_activity.in_app_purchase_index - 1);
        } else {
		    purchase_mngr.success_call_back = buy_callback;
		    purchase_mngr.apply_buy_activity (Game_Data.festival_activity.in_app_purchase_index-1);
	    }
    }

    void test_buy(ActionResult r) {
        // Releases the request lock and stops the timeout before granting, so the next tap is
        // accepted again.
        Define.has_call_back = true;
        TimeOutManager.getInstance ().stop_timer ();
        buy_callback ();
    }

    void buy_callback() {
        // class_index chooses which Game_Data add method receives the amount: 2 material, 3 item,
        // 4 totem, 5 fish; entries with any other class are skipped.
        foreach (Item_Pack element in Game_Data.festival_activity.gift_items) {
            switch (element.class_index) {
                case 2:
                    Game_Data.add_new_material (element.type_index, element.amount);
                    break;
                case 3:
                    Game_Data.add_new_item (element.type_index, element.amount);
                    break;
                case 4:
                    Game_Data.add_new_totem (element.type_index, element.amount);
                    break;
                case 5:
                    Game_Data.add_new_fish (element.type_index, element.amount);
                    break;
            }
        }
        // Clearing can_buy_gift keeps the button hidden the next time init runs.
        Game_Data.festival_activity.can_buy_gift = false;
        buy_btn.SetActive (false);
    }

    void zaldevex_buy_callback() {
        // Grants the same gift_items as buy_callback and hides the buy button the same way.
        foreach (Item_Pack element in Game_Data.festival_activity.gift_items) {
            switch (element.class_index) {
            case 2:
                Game_Data.add_new_material (element.type_index, element.amount);
                break;
            case 3:
                Game_Data.add_new_item (element.type_index, element.amount);
                break;
            case 4:
                Game_Data.add_new_totem (element.type_index, element.amount);
                break;
            case 5:
                Game_Data.add_new_fish (element.type_index, element.amount);
                break;
            }
        }
        Game_Data.festival_activity.can_buy_gift = false;
        buy_btn.SetActive (false);
    }

    public void init() {
        // The request icon shows the condition of the first exchange only, so exchanges needs at
        // least one entry before init runs.
        reward_request_img.class_index = Game_Data.festival_activity.exchanges [0].conditions.class_index;
        reward_request_img.type_index = Game_Data.festival_activity.exchanges [0].conditions.type_index;

        for (int i = 0; i < Game_Data.festival_activity.gift_items.Count; i++) {
            gift_info [i].class_index = Game_Data.festival_activity.gift_items [i].class_index;
            gift_info [i].type_index = Game_Data.festival_activity.gift_items [i].type_index;
            gift_item_amount_txt [i].text = Game_Data.festival_activity.gift_items [i].amount.ToString ();
        }

        buy_btn.SetActive (Game_Data.festival_activity.can_buy_gift);

        fill_grid ();

        // base.init runs only after the slots and the grid are filled.
        base.init ();
    }

    void fill_grid() {
        int reward_amount = Game_Data.festival_activity.exchanges.Count;

        // Height grows by 120 per exchange row, with a floor of 492; for 3 rows it is
        // max(3*120+412, 492) = 772.
        reward_rect.sizeDelta = Common.set_v2 (380f, Mathf.Max (reward_amount * 120 + 412, 372+120));
        // The list and the main background shift in opposite directions by half the height above
        // 492: at 772 the list moves to y -140 and the background to y +140, and at the 492 floor
        // both stay at 0.
        reward_rect.localPosition = Common.set_v2 (0f, -(reward_rect.sizeDelta.y-(372+120))/2f);

        main_bg_rect.localPosition = Common.set_v2 (0f, (reward_rect.sizeDelta.y-(372+120))/2f);

        for (int i = 0; i < reward_amount; i++) {
            if (reward_list.Count <= i) {
                if (reward_element == null) {
                    reward_element = Resources.Load ("Prefabs/UI/festival_element") as GameObject;
                }
                reward_list.Add (Instantiate (reward_element));
                reward_list [i].transform.SetParent (reward_rect);
                // Rows are spaced 120 apart around the row count: with 3 rows, row 0 sits at y
                // -88, row 1 at -208 and row 2 at -328.
                reward_list [i].transform.localPosition = new Vector3 (0f, -i * 120 - 268 + reward_amount * 60, 0f);

                festival_reward_item reward_item = reward_list [i].GetComponent<festival_reward_item> ();
                Common.setButtonEventListener(reward_item.btn_obj);
	
                MyButton.Get (reward_item.btn_obj).onClick -= get_reward;
                // Removing before adding keeps exactly one get_reward handler on each row button.
                MyButton.Get (reward_item.btn_obj).onClick += get_reward;
            }

            reward_list [i].SetActive (true);
            // Every active row, reused ones included, is re-bound to its exchange on each fill.
            reward_list [i].GetComponent<festival_reward_item>().init(Game_Data.festival_activity.exchanges[i]);
        }

        // Rows beyond the current exchange count stay in the pool but are hidden.
        if (reward_list.Count > reward_amount) {
            for (int i = reward_amount; i < reward_list.Count; i++) {
                reward_list [i].SetActive (false);
            }
        }
    }

    /// <summary>
    /// ctrl and exchange hold the row being redeemed across the network round trip, because
    /// get_reward_callback reads exchange when the reply arrives; has_call_back stops a second
    /// request from overwriting them in the meantime.
    /// </summary>
    private festival_reward_item ctrl;
    private Activity_Exchange exchange;
    void get_reward(GameObject btn_obj) {
        // The clicked button has to be a direct child of the row object that carries
        // festival_reward_item.
        ctrl = btn_obj.transform.parent.GetComponent<festival_reward_item> ();
        exchange = ctrl.exchange;
        // Conditions are always read from the warehouse materials array, indexed by the
        // condition's type_index.
        int has_materials = Game_Data.warehouse_stock.materials [exchange.conditions.type_index];
        // The stock check comes before the request lock, so low stock shows a tip even while
        // another request is pending.
        if (has_materials < exchange.conditions.amount) {
            Common.tip (Language_manager.get_value (Define.string_type.Tip, "festival_not_enough"));
            return;
        }

        if (!Define.has_call_back) {
            return;
        }

        Define.has_call_back = false;
        TimeOutManager.getInstance ().start_timer ();

        ActionParam param = new ActionParam ();
        param ["ID"] = exchange.activity_index;
        param ["SubID"] = exchange.activity_sub_id;
        NetWriter.SetUrl (GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send (1154, get_reward_callback, param, true);
    }

    void get_reward_callback(ActionResult r) {
        Define.has_call_back = true;
        TimeOutManager.getInstance ().stop_timer ();

        // The reward is granted and the cost deducted only locally, after the server replies; a
        // reward class outside 2 to 5 grants nothing, but the cost is still taken.
        switch (exchange.rewards.class_index) {
            case 2:
            Game_Data.add_new_material (exchange.rewards.type_index, exchange.rewards.amount);
                break;
            case 3:
			Game_Data.add_new_item (exchange.rewards.type_index, exchange.rewards.amount);
                break;
            case 4:
			Game_Data.add_new_totem (exchange.rewards.type_index, exchange.rewards.amount);
                break;
            case 5:
			Game_Data.add_new_fish (exchange.rewards.type_index, exchange.rewards.amount);
                break;
        }
		Game_Data.warehouse_stock.materials [exchange.conditions.type_index] -= exchange.conditions.amount;

        // Rows re-read their amounts so the counts on screen follow the deducted stock.
        refresh_all ();

        Common.tip (Language_manager.get_value (Define.string_type.Tip, "festival_get_success"));
    }

    void refresh_all() {
        foreach (GameObject each in reward_list) {
            each.GetComponent<festival_reward_item> ().refresh_amount ();
        }
    }
}
