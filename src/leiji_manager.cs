/*
 * Shows a ladder of reward tiers that unlock when Game_Data.leiji_finished_count reaches the
 * channel's thresholds, claimed one at a time in order. init picks the threshold array for the
 * channel, marks claimed tiers through get_list and shows the claim button for the next tier only.
 * A click sends action 1121 with ID 1 and the tier as SubID. The reply advances
 * leiji_last_reward_id, redraws through init and grants the fixed rewards for that tier.
 */
using System.Collections.Generic;
using UnityEngine;

public class leiji_manager : Icon_container {
    public List<GameObject> btn_list;
    public List<GameObject> get_list;

    /// <summary>
    /// init replaces this for every channel, so the initializer matters only before init first
    /// runs.
    /// </summary>
    private int[] condition = new int[] { 30, 128, 198, 328, 648, 846, 1296 };
    private int click_index;

    public void init() {
        switch (GameSetting.CHANNEL_TYPE) {
        case Define.Channel_Type.kKoreaOneStore:
        case Define.Channel_Type.kKoreaGoogle:
            // The Korean channels use their own thresholds but fall to the default reward table in
            // add_reward, which also has seven tiers.
            condition = new int[] { 5500, 22000, 33000, 55000, 110000, 143000, 220000 };
            break;
        case Define.Channel_Type.kWide:
        case Define.Channel_Type.kWideA:
            condition = new int[] { 6, 30, 98, 288, 488, 888, 1588, 3288, 5288, 8888 };
            break;
        default:
            condition = new int[] { 30, 128, 198, 328, 648, 846, 1296 };
            break;
        }
		
        for (int i = 0; i < btn_list.Count; i++) {
			MyButton.Get (btn_list [i]).onClick = btn_click;
            Common.setButtonEventListener(btn_list[i]);
			// Tiers up to leiji_last_reward_id count as claimed, and with -1 none are marked;
			// every claim button is hidden here first.
			if (Game_Data.leiji_last_reward_id >= i) {
                btn_list[i].SetActive(false);
                get_list[i].SetActive(true);
			} else {
                btn_list[i].SetActive(false);
                get_list[i].SetActive(false);
			}
		}

        // Only the tier right after the last claim can be offered: last id 1 with a count of 200
        // on the default table shows button 2, since 198 <= 200. condition is indexed here without
        // a length check, so btn_list must not be longer than the active array.
        int new_i = Game_Data.leiji_last_reward_id + 1;
        if (new_i < btn_list.Count && condition[new_i] <= Game_Data.leiji_finished_count)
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
        param ["ID"] = 1;
        // SubID is the tier counted from one.
        param ["SubID"] = click_index+1;
        NetWriter.SetUrl (GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send (1121, reward_callback, param, true);
        TimeOutManager.getInstance ().start_timer ();
    }

    void reward_callback(ActionResult result) {
        Define.has_call_back = true;

        // Adding one agrees with click_index because init only ever shows the next tier's button.
        Game_Data.leiji_last_reward_id += 1;
        // init runs before add_reward so the claimed tier is redrawn; add_reward still reads
        // click_index, which init leaves unchanged.
        init ();
        add_reward ();
        TimeOutManager.getInstance ().stop_timer ();
    }

    void add_reward() {
        // Rewards are fixed per tier; a click_index with no case grants nothing but still shows
        // the tip.
        if ((GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA)) {
            switch (click_index) {
            case 0:
                Define.UI_Root_mngr.add_diamond(6);
                break;
            case 1:
                Define.UI_Root_mngr.add_gold(12000);
                break;
            case 2:
                Game_Data.add_new_item(12, 1);
                Game_Data.add_new_item(19, 1);
                break;
            case 3:
                Game_Data.add_new_item(3, 8);
                Game_Data.add_new_item(12, 3);
                break;
            case 4:
                Game_Data.add_new_item(16, 4);
                Game_Data.add_new_item(13, 1);
                break;
            case 5:
                Game_Data.add_new_item(6, 21);
                Game_Data.add_new_item(14, 1);
                break;
            case 6:
                Game_Data.add_new_item(6, 30);
                Game_Data.add_new_fish(44, 2);
                break;
            case 7:
                Game_Data.add_new_item(10, 9);
                Game_Data.add_new_fish(42, 5);
                break;
            case 8:
                Game_Data.add_new_item(6, 40);
                Game_Data.add_new_item(16, 40);
                break;
            case 9:
                Game_Data.add_new_item(509, 10);
                Game_Data.add_new_fish(45, 5);
                break;
            }
        } else {
            switch (click_index) {
            case 0:
                Define.UI_Root_mngr.add_gold(30000);
                break;
            case 1:
                Game_Data.add_new_material(25, 10);
                break;
            case 2:
                Game_Data.add_new_item(6, 20);
                break;
            case 3:
                Game_Data.add_new_item(16, 5);
                break;
            case 4:
                Game_Data.add_new_item(19, 10);
                break;
            case 5:
                Game_Data.add_new_item(14, 5);
                Game_Data.add_new_fish(44, 1);
                break;
            case 6:
                Game_Data.add_new_material(26, 10);
                Game_Data.add_new_item(6, 50);
                break;
            }
        }

        string tip = Language_manager.get_value (Define.string_type.Tip, "get_reward");
        Common.tip (tip);
    }
}
