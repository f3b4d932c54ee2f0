/*
 * Sets up the whole scene in one call: it resets the engine host, starts the game server, fills
 * Game_Data as a login would, registers prefab factories with Resources by path, builds the UI
 * root, and opens the activities window through the root manager. The order matters. The root's
 * Awake sets Define.UI_Root_mngr, which the last step calls into, and each prefab path must be
 * registered before it is loaded. Each factory builds its object inactive and wires the fields its
 * manager reads, so no manager's Awake runs before its fields are set. type then drives the redeem
 * panel from the command line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// The engine's part: the UI root and the prefabs that the game loads, wired as a scene's fields are,
/// the editor's bindings, the player's state as the server's login gives it, and the activities window.
public static class Scene
{
    /// <summary>
    /// GameObject.Find prefix for objects inside the opened activities window; type appends
    /// duihuan/input to it, so it depends on the window and panel names that activities_window and
    /// duihuan give.
    /// </summary>
    public const string window_path = "UI_Root/Huodong_popmenu/";

    /// the growth plan's diamond texts as the scene shows them (the Wide channels' amounts)
    private static readonly int[] wide_growth_diamonds = { 300, 500, 300, 400, 500, 500, 1000, 1000, 1250 };

    /// <summary>
    /// Returns the manager found on the instantiated window, which is what Program and the rest of
    /// the scene use.
    /// </summary>
    public static Huodong_popmenu_manager build()
    {
        // Runs before any object of this build is made, so everything created below belongs to the
        // new scene.
        Engine_host.reset();
        // The server must be registered at GameSetting.GameHttpUrl before any panel sends, because
        // Net looks the server up by that URL when a send is answered.
        Game_Server.start(GameSetting.GameHttpUrl);
        // With paid false, the store refuses purchases, so buy buttons show the refusal tip until
        // something sets it.
        Store.paid = false;
        // Lets the first request go out; Define keeps this false while a request waits for its
        // answer.
        Define.has_call_back = true;
        // Must come before the window opens, because Huodong_popmenu_manager.Awake reads
        // festival_activity to decide whether the festival tab shows.
        login();

        // The key is the same path that open_popmenu_and_get_manager loads: "Prefabs/UI/Popmenu/"
        // plus the enum name Huodong_popmenu.
        Resources.register("Prefabs/UI/Popmenu/" + Define.UI_popmenu.Huodong_popmenu, activities_window);
        for (int i = 0; i < 2; ++i)
        {
            // Each lambda needs its own copy, because a for loop's i is one shared variable.
            // Capturing i directly would make both factories see its final value 2 and build
            // activity_bg_2.
            int bg_index = i;
            Resources.register("Prefabs/UI/Activity/activity_bg_" + bg_index, () => festival_bg(bg_index));
        }
        // The row prefab for festival exchanges, built by festival_row.
        Resources.register("Prefabs/UI/festival_element", festival_row);

        // Must run before the next line, whose Define.UI_Root_mngr is set only by this root's
        // Awake.
        ui_root();
        // The three flags are handed over as given; the shown open_popmenu_and_get_manager does
        // not branch on them.
        return Define.UI_Root_mngr.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu, true, true, false);
    }

    /// the redeem field's text, with its change bound to duihuan_manager.input_change; false when the field is not on screen
    public static bool type(string code)
    {
        // Find sees only active objects, so this is null whenever another tab's panel is shown and
        // duihuan is hidden.
        GameObject field = GameObject.Find(window_path + "duihuan/input");
        if (field == null)
        {
            return false;
        }
        field.GetComponent<InputField>().text = code;
        // The duihuan_manager sits on the input's parent, as duihuan builds it, so the panel is
        // told of the new text here.
        field.transform.parent.GetComponent<duihuan_manager>().input_change();
        return true;
    }

    /// <summary>
    /// Player state as a server login would give it. The -1 reward ids mean nothing is claimed yet.
    /// </summary>
    private static void login()
    {
        Game_Data.gold = 5000;
        Game_Data.diamond = 100;
        Game_Data.has_growth_plan = false;
        Game_Data.has_got_first_gift = false;
        Game_Data.fuli_finished_count = 35;
        Game_Data.fuli_last_reward_id = -1;
        Game_Data.leiji_finished_count = 0;
        Game_Data.leiji_last_reward_id = -1;
        Game_Data.chengzhang_last_reward_id = -1;
        Game_Data.chengzhang_last_reward_id2 = -1;
        // Six flags each, matching the six btn_ and got_ nodes that danbi builds.
        Game_Data.danbi_can_reward = new bool[6];
        Game_Data.danbi_has_reward = new bool[6];
        Game_Data.activity_login_day = 0;
        Game_Data.activity_can_login_today = true;
        Game_Data.tribe = new Game_Data.Tribe { level = 12 };
        Game_Data.heroes = new Dictionary<int, Hero>();
        Game_Data.warehouse_stock = new Game_Data.Warehouse();
        // Material 3 is what two exchanges cost. With 12 held, the rows read 12/5 (affordable),
        // 12/20 (not), and 0/2 for material 7, which is held nowhere.
        Game_Data.warehouse_stock.materials[3] = 12;

        // ending_time is 3.5 days from now, so the festival tab passes the window's ending_time >
        // Now check when the window wakes.
        Game_Data.festival_activity = new Festival_Activity
        {
            bg_index = 1,
            top_title = "Lantern Festival",
            top_info_1 = "Collect lanterns in every battle",
            top_info_2 = "Trade them for rewards below",
            bottom_title = "Festival gift",
            bottom_info_1 = "One gift for each player",
            bottom_info_2 = "Lanterns, items and a totem",
            bottom_info_3 = "Exchanges close when the festival ends",
            ending_time = DateTime.Now.AddDays(3.5),
            in_app_purchase_index = 8,
            can_buy_gift = true,
            gift_items = { pack(4, 2, 1), pack(2, 3, 10), pack(3, 6, 2), pack(5, 44, 1) },
            exchanges =
            {
                new Activity_Exchange { activity_index = 5, activity_sub_id = 1, conditions = pack(2, 3, 5), rewards = pack(3, 6, 1) },
                new Activity_Exchange { activity_index = 5, activity_sub_id = 2, conditions = pack(2, 3, 20), rewards = pack(5, 46, 1) },
                new Activity_Exchange { activity_index = 5, activity_sub_id = 3, conditions = pack(2, 7, 2), rewards = pack(4, 3, 1) },
            },
        };
    }

    /// <summary>
    /// Builds an Item_Pack; class_index follows Item_Pack's numbering (2 material, 3 item, 4 totem,
    /// 5 fish).
    /// </summary>
    private static Item_Pack pack(int class_index, int type_index, int amount)
    {
        return new Item_Pack { class_index = class_index, type_index = type_index, amount = amount };
    }

    /// <summary>
    /// Makes a named child of parent. With rect, the RectTransform is added before parenting, so a
    /// later cast of transform to RectTransform works; without it, as RectTransform yields null.
    /// </summary>
    private static GameObject node(string name, Transform parent, bool active = true, bool rect = false)
    {
        GameObject go = new GameObject(name);
        if (rect)
        {
            go.AddComponent<RectTransform>();
        }
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Adds a Text on its own active child holding value.
    /// </summary>
    private static Text text(string name, Transform parent, string value = "")
    {
        Text text = node(name, parent).AddComponent<Text>();
        text.text = value;
        return text;
    }

    /// <summary>
    /// Builds count inactive children named prefix0 to prefix(count-1); for example, nodes("btn_",
    /// 6, t) gives btn_0 to btn_5, all hidden until a panel shows them.
    /// </summary>
    private static List<GameObject> nodes(string prefix, int count, Transform parent)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; ++i)
        {
            list.Add(node(prefix + i, parent, false));
        }
        return list;
    }

    /// <summary>
    /// The panel is built inactive, so it stays hidden until show_panel activates it.
    /// </summary>
    private static T panel<T>(string name, Transform window) where T : MonoBehaviour, new()
    {
        return node(name, window, false).AddComponent<T>();
    }

    private static void ui_root()
    {
        GameObject root = new GameObject("UI_Root");
        // Kept inactive while fields are wired, because UI_Root_manager.Awake calls
        // reloading_data, which writes gold_txt and diamond_txt.
        root.SetActive(false);
        UI_Root_manager mngr = root.AddComponent<UI_Root_manager>();
        root.AddComponent<TimeOutManager>();
        Transform top_bar = node("top_bar", root.transform).transform;
        mngr.gold_txt = text("gold", top_bar);
        mngr.diamond_txt = text("diamond", top_bar);
        mngr.tip_txt = text("tip", root.transform);
        mngr.blocker = node("blocker", root.transform, false);
        // Activating now runs the manager's Awake, which sets Define.UI_Root_mngr and shows 5000
        // gold and 100 diamonds.
        root.SetActive(true);
    }

    /// <summary>
    /// Builds the window prefab. panel_list order fixes the tab order: tab i is named after panel
    /// i, so a tab's index in tab_list picks its panel. One Activity_purchase is shared by the
    /// chengzhang, jieri and shouchong panels.
    /// </summary>
    private static GameObject activities_window()
    {
        GameObject window = new GameObject(Define.UI_popmenu.Huodong_popmenu.ToString());
        window.SetActive(false);
        Huodong_popmenu_manager mngr = window.AddComponent<Huodong_popmenu_manager>();
        Activity_purchase purchase = window.AddComponent<Activity_purchase>();
        Transform tabs = node("tabs", window.transform).transform;
        Transform w = window.transform;
        mngr.panel_list = new List<MonoBehaviour> { chengzhang(w, purchase), danbi(w), denglu(w), duihuan(w), jieri(w, purchase), leiji(w), quanmin(w), shouchong(w, purchase) };
        mngr.tab_list = new List<GameObject>();
        foreach (MonoBehaviour panel in mngr.panel_list)
        {
            mngr.tab_list.Add(node(panel.gameObject.name, tabs));
        }
        // Index 4 is jieri in panel_list above, so reordering that list means changing this index
        // too.
        mngr.festival_tab = mngr.tab_list[4];
        return window;
    }

    private static chengzhang_manager chengzhang(Transform window, Activity_purchase purchase)
    {
        chengzhang_manager p = panel<chengzhang_manager>("chengzhang", window);
        p.purchase_mngr = purchase;
        // Nine diamond texts come from wide_growth_diamonds whatever the channel.
        for (int i = 0; i < wide_growth_diamonds.Length; ++i)
        {
            p.diamond_amount_list.Add(text("diamonds_" + i, p.transform, wide_growth_diamonds[i].ToString()));
        }
        p.btn_list = nodes("btn_", 27, p.transform);
        p.get_list = nodes("got_", 27, p.transform);
        p.buy_btn = node("buy", p.transform);
        p.has_buy = node("bought", p.transform, false);
        // MyButton.Get adds or reuses the button on buy, whose click runs the panel's buy_plan.
        MyButton.Get(p.buy_btn).onClick = go => p.buy_plan();
        return p;
    }

    private static danbi_manager danbi(Transform window)
    {
        danbi_manager p = panel<danbi_manager>("danbi", window);
        p.btn_list = nodes("btn_", 6, p.transform);
        p.get_list = nodes("got_", 6, p.transform);
        return p;
    }

    private static denglu_manager denglu(Transform window)
    {
        denglu_manager p = panel<denglu_manager>("denglu", window);
        p.btn_list = nodes("btn_", 7, p.transform);
        p.get_list = nodes("got_", 7, p.transform);
        return p;
    }

    private static duihuan_manager duihuan(Transform window)
    {
        duihuan_manager p = panel<duihuan_manager>("duihuan", window);
        // The field is a child named input under the duihuan panel, which is the path type finds
        // and the parent it reads the manager from.
        p.input_txt = node("input", p.transform).AddComponent<InputField>();
        MyButton.Get(node("apply", p.transform)).onClick = go => p.apply_code();
        return p;
    }

    private static jieri_manager jieri(Transform window, Activity_purchase purchase)
    {
        jieri_manager p = panel<jieri_manager>("jieri", window);
        p.purchase_mngr = purchase;
        p.bg_container = node("bg", p.transform).transform;
        p.main_bg_rect = node("main_bg", p.transform, true, true).transform as RectTransform;
        p.timer_txt = text("timer", p.transform);
        p.reward_request_img = node("request_icon", p.transform).AddComponent<Info_value>();
        p.gift_info = new List<Info_value>();
        p.gift_item_amount_txt = new List<Text>();
        // Four gift icons, matching the four gift_items that login gives, each with an amount text
        // as its own child.
        for (int i = 0; i < 4; ++i)
        {
            Info_value icon = node("gift_" + i, p.transform).AddComponent<Info_value>();
            p.gift_info.Add(icon);
            p.gift_item_amount_txt.Add(text("amount", icon.transform));
        }
        // The totem object is the first gift icon itself, not a separate node.
        p.gift_totem_obj = p.gift_info[0].gameObject;
        p.buy_btn = node("buy", p.transform);
        p.reward_rect = node("rewards", p.transform, true, true).transform as RectTransform;
        return p;
    }

    private static leiji_manager leiji(Transform window)
    {
        leiji_manager p = panel<leiji_manager>("leiji", window);
        // The Wide channels get 10 rows, others 7; for example, kKoreaGoogle gets btn_0 to btn_6.
        // CHANNEL_TYPE is read when this factory runs, so Program sets it before Scene.build.
        int count = GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA ? 10 : 7;
        p.btn_list = nodes("btn_", count, p.transform);
        p.get_list = nodes("got_", count, p.transform);
        return p;
    }

    private static quanmin_manager quanmin(Transform window)
    {
        quanmin_manager p = panel<quanmin_manager>("quanmin", window);
        p.count_txt = text("count", p.transform);
        p.btn_list = nodes("btn_", 17, p.transform);
        p.get_list = nodes("got_", 17, p.transform);
        return p;
    }

    private static shouchong_manager shouchong(Transform window, Activity_purchase purchase)
    {
        shouchong_manager p = panel<shouchong_manager>("shouchong", window);
        p.purchase_mngr = purchase;
        p.money_icon = node("money_icon", p.transform).AddComponent<Image>();
        p.money_txt = text("price", p.transform);
        // This icon shows class 5, type 46, which is fish 46 by Item_Pack's numbering.
        Info_value five_star = node("five_star", p.transform).AddComponent<Info_value>();
        five_star.class_index = 5;
        five_star.type_index = 46;
        p.five_star_btn = five_star.gameObject;
        p.buy_btn = node("buy", p.transform);
        p.has_purchase = node("bought", p.transform, false);
        MyButton.Get(p.buy_btn).onClick = go => p.buy_pack();
        return p;
    }

    /// <summary>
    /// One background per bg_index, with the seven Liberty_Bg texts left empty for the festival
    /// data to fill.
    /// </summary>
    private static GameObject festival_bg(int bg_index)
    {
        GameObject bg = new GameObject("activity_bg_" + bg_index);
        bg.SetActive(false);
        Liberty_Bg mngr = bg.AddComponent<Liberty_Bg>();
        mngr.title_top = text("title_top", bg.transform);
        mngr.info_top_1 = text("info_top_1", bg.transform);
        mngr.info_top_2 = text("info_top_2", bg.transform);
        mngr.title_bottom = text("title_bottom", bg.transform);
        mngr.info_bottom_1 = text("info_bottom_1", bg.transform);
        mngr.info_bottom_2 = text("info_bottom_2", bg.transform);
        mngr.info_bottom_3 = text("info_bottom_3", bg.transform);
        return bg;
    }

    private static GameObject festival_row()
    {
        GameObject row = new GameObject("row");
        row.SetActive(false);
        festival_reward_item item = row.AddComponent<festival_reward_item>();
        item.cost_txt = text("cost", row.transform);
        item.reward_txt = text("reward", row.transform);
        item.amount_txt = text("held", row.transform);
        // The exchange button is a direct child of the row, as festival_reward_item expects.
        item.btn_obj = node("exchange", row.transform);
        return row;
    }
}
