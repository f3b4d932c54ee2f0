/*
 * Manages six reward tiers, each tied to a threshold in condition. init() shows a "got" marker for
 * each claimed tier and a button for each tier that is claimable but not yet claimed. A click
 * sends that tier's threshold to the server, and the reply marks the tier claimed, redraws, grants
 * its reward and then clears the shared busy flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class danbi_manager : Icon_container
{
    public List<GameObject> btn_list;
    public List<GameObject> get_list;
    private int click_index;

    /// <summary>
    /// init replaces this array on every call, so this initializer only applies before the first
    /// init.
    /// </summary>
    private int[] condition = new int[] { 6, 30, 128, 198, 328, 648 };

    public void init()
    {
        // Korea channels use larger thresholds. The chosen value is what the server receives as
        // Count.
        switch(GameSetting.CHANNEL_TYPE)
        {
            case Define.Channel_Type.kKoreaOneStore:
            case Define.Channel_Type.kKoreaGoogle:
                {
                    condition = new int[] { 1100, 5500, 22000, 33000, 55000, 110000 };
                }
                break;
            default:
                {
                    condition = new int[] { 6, 30, 128, 198, 328, 648 };
                }
                break;
        } 

        for (int i = 0; i < btn_list.Count; ++i)
        {
            MyButton.Get(btn_list[i]).onClick = btn_click;
            Common.setButtonEventListener(btn_list[i]);
        }

        // The fixed count of 6 assumes btn_list, get_list, danbi_has_reward and danbi_can_reward
        // each have at least six entries. A claimed tier hides its button, while an unclaimed tier
        // shows it only if danbi_can_reward allows.
        for (int i = 0; i < 6; ++i)
        {
            if (Game_Data.danbi_has_reward[i])
            {
                this.btn_list[i].SetActive(false);
                this.get_list[i].SetActive(true);
            }
            else
            {
                this.get_list[i].SetActive(false);

                if (Game_Data.danbi_can_reward[i])
                {
                    this.btn_list[i].SetActive(true);
                }
                else
                {
                    this.btn_list[i].SetActive(false);
                }
            }
        }
    }

    void btn_click(GameObject go)
    {
        if (!Define.has_call_back)
        {
            return;
        }

        for (int i = 0; i < btn_list.Count; ++i)
        {
            if (go == btn_list[i])
            {                
                click_index = i;
                break;
            }
        }

        // Sends the threshold rather than the tier index: tier 2 sends 128 by default, or 22000 on
        // Korea channels.
        int active_count = condition[click_index];
        Define.has_call_back = false;
        ActionParam p = new ActionParam();
        p["Count"] = active_count;
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(1122, reward_callback, p, true);

        TimeOutManager.getInstance().start_timer();
    }

    void reward_callback(ActionResult result)
    {
        
        // Marked before init so the redraw replaces the button with the marker.
        Game_Data.danbi_has_reward[click_index] = true;
        init();

        /// 发放奖励
        add_reward();

        // The busy flag is cleared only after the reward and tip, unlike the other panels, which
        // clear it first.
        Define.has_call_back = true;

        TimeOutManager.getInstance().stop_timer();
    }

    void add_reward()
    {
        // kWide/kWideA and the other channels grant different gold and item amounts for the same
        // tier.
        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide
            || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA)
        {
            switch (click_index)
            {
                case 0:
                    Define.UI_Root_mngr.add_gold(3500);
                    break;
                case 1:
                    Define.UI_Root_mngr.add_gold(18000);
                    break;
                case 2:
                    Define.UI_Root_mngr.add_gold(60000);
                    Game_Data.add_new_item(6, 1);
                    break;
                case 3:
                    Game_Data.add_new_item(15, 5);
                    Game_Data.add_new_item(6, 6);
                    break;
                case 4:
                    Game_Data.add_new_item(15, 8);
                    Game_Data.add_new_item(6, 10);
                    break;
                case 5:
                    Game_Data.add_new_item(15, 16);
                    Game_Data.add_new_item(6, 20);
                    break;
            }
        }
        else
        {
            switch (click_index)
            {
                case 0:
                    Define.UI_Root_mngr.add_gold(10000);
                    break;
                case 1:
                    Define.UI_Root_mngr.add_gold(50000);
                    break;
                case 2:
                    Define.UI_Root_mngr.add_gold(100000);
                    Game_Data.add_new_item(6, 1);
                    break;
                case 3:
                    Game_Data.add_new_item(15, 5);
                    Game_Data.add_new_item(6, 5);
                    break;
                case 4:
                    Game_Data.add_new_item(15, 10);
                    Game_Data.add_new_item(6, 10);
                    break;
                case 5:
                    Game_Data.add_new_item(15, 15);
                    Game_Data.add_new_item(6, 20);
                    break;
            }
        }
    
        string tip_str = Language_manager.get_value(Define.string_type.Tip, "get_reward");
        Common.tip(tip_str);
    }
}
