/*
 * Shows a ladder of reward tiers that unlock as Game_Data.fuli_finished_count reaches fixed
 * thresholds, claimed one at a time in order. count_txt displays the current count. init marks
 * claimed tiers through get_list and shows only the next tier's claim button, bounded by both the
 * button list and the threshold array. A click sends action 1121 with ID 3 and the tier as SubID.
 * The reply advances fuli_last_reward_id, redraws through init and grants that tier's fixed
 * reward, which differs between the kWide channels and the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class quanmin_manager : Icon_container {
    public List<GameObject> btn_list;
    public List<GameObject> get_list;
    /// <summary>
    /// Shows fuli_finished_count, the value every threshold is compared against.
    /// </summary>
    public Text count_txt;

    /// <summary>
    /// Seventeen default thresholds; only kWide and kWideA replace them in init, with sixteen.
    /// </summary>
    private int[] condition = new int[] { 10, 30, 50, 100, 200, 300, 400, 550, 600, 700, 800, 900, 1000, 1100, 1200, 1250, 1300 };
    private int click_index;

    public void init() {
        switch (GameSetting.CHANNEL_TYPE) {
        case Define.Channel_Type.kWide:
        case Define.Channel_Type.kWideA:
            condition = new int[] { 10, 30, 50, 100, 200, 250, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200 };
            break;
        }

        count_txt.text = Game_Data.fuli_finished_count.ToString ();
        for (int i = 0; i < btn_list.Count; i++) {
			MyButton.Get (btn_list [i]).onClick = btn_click;
            Common.setButtonEventListener(btn_list[i]);
			// Tiers up to fuli_last_reward_id count as claimed; every claim button starts hidden.
			if (Game_Data.fuli_last_reward_id >= i) {
                btn_list[i].SetActive(false);
                get_list[i].SetActive(true);
			} else {
                btn_list[i].SetActive(false);
                get_list[i].SetActive(false);
			}
		}

        int new_i = Game_Data.fuli_last_reward_id+1;
        // Both lengths bound new_i, so extra buttons beyond the threshold array never show. On the
        // default table, last id 4 with a count of 250 gives new_i 5, and 300 > 250 keeps button 5
        // hidden.
        if (new_i < btn_list.Count && new_i < condition.Length && condition[new_i] <= Game_Data.fuli_finished_count)
        {
            btn_list[new_i].SetActive(true);
        }
    }

    void btn_click(GameObject go) {
        if (!Define.has_call_back) {
            return;
        }

        // If go is not in btn_list, click_index keeps its previous value.
        for (int i = 0; i < btn_list.Count; i++) {
			if (go == btn_list [i]) {
				click_index = i;
				break;
			}
		}

        Define.has_call_back = false;
        ActionParam param = new ActionParam ();
        // ID 3 separates this ladder from leiji_manager, which sends ID 1 with the same action
        // 1121; SubID is the tier counted from one.
        param ["ID"] = 3;
        param ["SubID"] = click_index+1;
        NetWriter.SetUrl (GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send (1121, reward_callback, param, true);
        TimeOutManager.getInstance ().start_timer ();
    }

    void reward_callback(ActionResult result) {
        Define.has_call_back = true;

        // Adding one agrees with click_index because only the next tier's button is ever shown.
        Game_Data.fuli_last_reward_id += 1;
        init ();
        add_reward ();
        TimeOutManager.getInstance ().stop_timer ();
    }

    void add_reward() {
        // The sixteen kWide cases match the sixteen kWide thresholds, and the seventeen default
        // cases match the default table; default tiers 10 to 16 each give 1280 diamonds.
        if ((GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA)) {
            switch (click_index) {
            case 0:
                Define.UI_Root_mngr.add_gold(20000);
                break;
            case 1:
                Define.UI_Root_mngr.add_gold(50000);
                break;
            case 2:
                Game_Data.add_new_fish(46, 1);
                break;
            case 3:
                Define.UI_Root_mngr.add_diamond(200);
                break;
            case 4:
                Game_Data.add_new_item(16, 3);
                break;
            case 5:
                Game_Data.add_new_item(14, 3);
                break;
            case 6:
                Game_Data.add_new_fish(44, 1);
                break;
            case 7:
                Game_Data.add_new_item(6, 10);
                break;
            case 8:
                Define.UI_Root_mngr.add_diamond(300);
                break;
            case 9:
                Define.UI_Root_mngr.add_diamond(350);
                break;
            case 10:
                Define.UI_Root_mngr.add_diamond(400);
                break;
            case 11:
                Define.UI_Root_mngr.add_diamond(450);
                break;
            case 12:
                Define.UI_Root_mngr.add_diamond(500);
                break;
            case 13:
                Define.UI_Root_mngr.add_diamond(550);
                break;
            case 14:
                Define.UI_Root_mngr.add_diamond(600);
                break;
            case 15:
                Define.UI_Root_mngr.add_diamond(888);
                break;
            }
        } else {
            switch (click_index) {
            case 0:
                Define.UI_Root_mngr.add_gold(20000);
                break;
            case 1:
                Define.UI_Root_mngr.add_gold(80000);
                break;
            case 2:
                Game_Data.add_new_fish(46, 1);
                break;
            case 3:
                Game_Data.add_new_material(25, 15);
                break;
            case 4:
                Game_Data.add_new_item(16, 5);
                break;
            case 5:
                Game_Data.add_new_item(14, 5);
                break;
            case 6:
                Game_Data.add_new_item(6, 20);
                break;
            case 7:
                Define.UI_Root_mngr.add_diamond(500);
                break;
            case 8:
                Define.UI_Root_mngr.add_diamond(750);
                break;
            case 9:
                Define.UI_Root_mngr.add_diamond(1000);
                break;
            case 10:
                Define.UI_Root_mngr.add_diamond(1280);
                break;
            case 11:
                Define.UI_Root_mngr.add_diamond(1280);
                break;
            case 12:
                Define.UI_Root_mngr.add_diamond(1280);
                break;
            case 13:
                Define.UI_Root_mngr.add_diamond(1280);
                break;
            case 14:
                Define.UI_Root_mngr.add_diamond(1280);
                break;
            case 15:
                Define.UI_Root_mngr.add_diamond(1280);
                break;
            case 16:
                Define.UI_Root_mngr.add_diamond(1280);
                break;
            }
        }

        // The tip is shown after every claim, whether or not the tier matched a case.
        string tip = Language_manager.get_value (Define.string_type.Tip, "get_reward");
        Common.tip (tip);
    }
}
