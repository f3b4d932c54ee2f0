/*
 * Shows a single purchasable pack whose button state follows Game_Data.has_got_first_gift.
 * buy_pack buys it through server action 1200 on kMyGame or through purchase_mngr at index 6 on
 * other channels. On the kWide channels a success blocks input for five seconds before granting.
 * Granting reloads data, marks the gift as taken, adds 6 to leiji_finished_count and refreshes the
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class shouchong_manager : Icon_container {
    public GameObject buy_btn;
    public GameObject has_purchase;
    public GameObject five_star_btn;

    public Activity_purchase purchase_mngr;

    public Image money_icon;
    public Text money_txt;

    // Use this for initialization
    void Start () {
        MyButton.Get (five_star_btn).onClick = show_item_info;
        Common.setButtonEventListener (five_star_btn);
        money_icon.sprite = Preload.getInstance ().money_icon [Define.money_icon_index];
        // The price text uses the same index 6 that buy_pack passes to purchase_mngr.
        money_txt.text = Define.diamond_price_list [6];
    }

    public void init() {
        if (!Game_Data.has_got_first_gift) {
            buy_btn.SetActive (true);
            has_purchase.SetActive (false);
        } else {
            buy_btn.SetActive (false);
            has_purchase.SetActive (true);
        }
    }

    public void buy_pack() {
        if (!Define.has_call_back) {
            return;
        }

        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kMyGame) {
            Define.has_call_back = false;
            ActionParam param = new ActionParam ();
            param ["ID"] = 7;
            NetWriter.SetUrl (GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
            Net.Instance.Send (1200, test_buy, param, true);
            TimeOutManager.getInstance ().start_timer ();
        } else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide ||
            GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA) {
            purchase_mngr.success_call_back = zaldevex_buy_callback;
            purchase_mngr.apply_buy_activity (6);
        } else {
            purchase_mngr.success_call_back = buy_callback;
            purchase_mngr.apply_buy_activity (6);
        }
    }

    void test_buy(ActionResult r) {
        Define.has_call_back = true;
        TimeOutManager.getInstance ().stop_timer ();
        buy_callback ();
    }

    void buy_callback() {
        Define.UI_Root_mngr.reloading_data ();

        Game_Data.has_got_first_gift = true;
        // leiji_manager compares leiji_finished_count against its thresholds, so this purchase
        // moves that ladder forward.
        Game_Data.leiji_finished_count += 6;
        init ();
    }

    void zaldevex_buy_callback() {
        // has_call_back stays false during the wait, so other requests are refused while the
        // blocker is up.
        Define.has_call_back = false;
        Define.UI_Root_mngr.blocker_on();
        // Invoke finds the method by its name, so renaming zaldevex_refresh breaks the delayed
        // grant.
        Invoke("zaldevex_refresh", 5.0f);
    }

    void zaldevex_refresh() {
        Define.has_call_back = true;
        Define.UI_Root_mngr.blocker_off();
        buy_callback();
    }
}
