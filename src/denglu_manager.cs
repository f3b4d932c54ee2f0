/*
 * Runs a seven-day login reward. Game_Data.activity_login_day counts the days already claimed, and
 * activity_can_login_today allows one claim per day. init() marks claimed days and shows only the
 * button for the next day. A click sends request 1116; the reply advances the day, grants that
 * day's rewards plus any hero the server returns, and redraws.
 */
using UnityEngine;
using System.Collections.Generic;

public class denglu_manager : Icon_container
{
    public List<GameObject> btn_list;
    public List<GameObject> get_list;

    public void init()
    {
        // Every button is hidden and days before activity_login_day get their marker. Markers are
        // only switched on here, never off.
        for (int i = 0; i < btn_list.Count; ++i)
        {
            this.btn_list[i].SetActive(false);            

            if (i < Game_Data.activity_login_day)
            {
                this.get_list[i].SetActive(true);
            }
        }

        // The next day's button sits at index activity_login_day, so that value must be below
        // btn_list.Count whenever the flag is true. Only this button receives a listener.
        if (Game_Data.activity_can_login_today)
        {
            GameObject btn = this.btn_list[Game_Data.activity_login_day];
            btn.SetActive(true);
            MyButton.Get(btn).onClick = btn_click;
            Common.setButtonEventListener(btn);
        }
    }

    void btn_click(GameObject go)
    {
        if (!Define.has_call_back)
        {
            return;
        }

        // The request carries no parameters, so the server decides which day is being claimed.
        Define.has_call_back = false;

        ActionParam p = new ActionParam();
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(1116, reward_callback, p, true);

        TimeOutManager.getInstance().start_timer();
    }

    void reward_callback(ActionResult result)
    {
        Define.has_call_back = true;

        TimeOutManager.getInstance().stop_timer();

        // The day is advanced before add_reward, so its switch sees the day just claimed: a first
        // claim moves 0 to 1 and grants case 1. Clearing the flag keeps init from showing the
        // button again.
        Game_Data.activity_login_day++;
        Game_Data.activity_can_login_today = false;

        // An empty NEWHERO string means no hero is granted.
        string hero_str = result["NEWHERO"].ToString();

        add_reward(hero_str);

        init();
    }

    void add_reward(string hero_str)
    {

        // A day outside 1–7 matches no case and grants nothing here, but the hero and tip below
        // still apply.
        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide
            || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA)
        {
            switch (Game_Data.activity_login_day)
            {
                case 1:
                    Game_Data.add_new_material(19, 20);
                    Game_Data.add_new_material(27, 40);
                    Game_Data.add_new_material(4, 20);
                    Game_Data.add_new_material(24, 5);
                    break;
                case 2:
                    Define.UI_Root_mngr.add_diamond(100);
                    Define.UI_Root_mngr.add_gold(4000);
                    Game_Data.add_new_material(25, 5);
                    Game_Data.add_new_item(18, 1);
                    break;
                case 3:
                    Define.UI_Root_mngr.add_diamond(30);
                    Define.UI_Root_mngr.add_gold(8000);
                    Game_Data.add_new_item(506, 1);
                    Game_Data.add_new_item(18, 1);
                    break;
                case 4:
                    Define.UI_Root_mngr.add_diamond(50);
                    Define.UI_Root_mngr.add_gold(12000);
                    Game_Data.add_new_item(15, 5);
                    Game_Data.add_new_item(18, 1);
                    break;
                case 5:
                    Define.UI_Root_mngr.add_diamond(70);
                    Define.UI_Root_mngr.add_gold(16000);
                    Game_Data.add_new_item(6, 3);
                    Game_Data.add_new_item(18, 1);
                    break;
                case 6:
                    Define.UI_Root_mngr.add_diamond(90);
                    Define.UI_Root_mngr.add_gold(20000);
                    Game_Data.add_new_item(3, 3);
                    Game_Data.add_new_item(14, 1);
                    break;
                case 7:
                    Define.UI_Root_mngr.add_diamond(100);
                    Define.UI_Root_mngr.add_gold(24000);
                    Game_Data.add_new_item(10, 1);
                    break;
            }
        }
        else
        {
            switch (Game_Data.activity_login_day)
            {
                case 1:
                    Define.UI_Root_mngr.add_diamond(20);
                    Define.UI_Root_mngr.add_gold(1000);
                    Game_Data.add_new_item(11, 2);
                    break;
                case 2:
                    Define.UI_Root_mngr.add_diamond(30);
                    Define.UI_Root_mngr.add_gold(2000);
                    Game_Data.add_new_fish(38, 1);
                    break;
                case 3:
                    Define.UI_Root_mngr.add_diamond(40);
                    Define.UI_Root_mngr.add_gold(3000);
                    Game_Data.add_new_item(2, 10);
                    break;
                case 4:
                    Define.UI_Root_mngr.add_diamond(50);
                    Define.UI_Root_mngr.add_gold(5000);
                    Game_Data.add_new_item(3, 2);
                    break;
                case 5:
                    Define.UI_Root_mngr.add_diamond(80);
                    Define.UI_Root_mngr.add_gold(8000);
                    Game_Data.add_new_item(13, 3);
                    Game_Data.add_new_item(18, 1);
                    break;
                case 6:
                    Define.UI_Root_mngr.add_diamond(100);
                    Define.UI_Root_mngr.add_gold(10000);
                    Game_Data.add_new_item(16, 2);
                    Game_Data.add_new_item(509, 1);
                    break;
                case 7:
                    Define.UI_Root_mngr.add_diamond(150);
                    Game_Data.add_new_material(26, 1);
                    Game_Data.add_new_item(6, 3);
                    break;
            }
        }

        // Expects at least eight '_'-separated fields: id, name, level, then five talent ids.
        // Example: "12_x_3_5_0_0_7_0" adds hero 12 at level 3 named x, with talents 5 and 7.
        if (hero_str.Length > 0)
        {
            string[] hero_info = hero_str.Split('_');
            int heroId = int.Parse(hero_info[0]);
            int heroLevel = int.Parse(hero_info[2]);
            Game_Data.add_new_hero(heroId, heroLevel, 1);
            // The hero is looked up by heroId right after add_new_hero, and its name and talents
            // are set on that entry.
            Hero curHero = Game_Data.heroes[heroId];
            curHero.name = hero_info[1];
            // Fields 3–7 hold talent ids, and a value of 0 or less means an empty talent.
            for (int j = 3; j < 8; ++j)
            {
                int id = int.Parse(hero_info[j]);
                if (id > 0)
                {
                    curHero.talents.Add(id);
                }
            }
        }

        string tip_str = Language_manager.get_value(Define.string_type.Tip, "get_reward");
        Common.tip(tip_str);
    }
}
