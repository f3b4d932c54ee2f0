/*
 * Each test drives the activities window as a player would, through the simulated engine, and
 * checks the game state, the on-screen texts and the lines the game writes to the console. xUnit
 * builds a new instance per test, so the constructor captures console output and builds the scene
 * on the kMyGame channel before every test; a test that needs another channel calls start again.
 * Clicks go through Engine_host.click and are followed by two simulated frames, so Update and any
 * due Invoke run before the asserts. The tests share static state (Console, Engine_host,
 * Game_Data, GameSetting, Store.paid), so the assembly attribute below turns off parallel runs.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each job through the example's scene, as a player clicks it.
public class Jobs_test
{
    /// <summary>
    /// Everything written to the console lands here, including Debug.Log lines and the Store stub's
    /// lines, so tests can search it for the request and error lines the game logs.
    /// </summary>
    private readonly StringWriter log = new StringWriter();

    public Jobs_test()
    {
        // Console output is global, so it stays pointed at this writer until the next test's
        // constructor replaces it.
        Console.SetOut(log);
        start(Define.Channel_Type.kMyGame);
    }

    private static void start(Define.Channel_Type channel)
    {
        // The channel must be set before the scene is built, because the build and the scripts'
        // Awake, OnEnable and Start read it.
        GameSetting.CHANNEL_TYPE = channel;
        Scene.build();
        // Building runs Awake and OnEnable as objects become active; this one frame then runs
        // Start and a first Update, so the window is drawn before the first assert.
        Engine_host.frame();
    }

    private static void click(string path)
    {
        // Engine_host.click returns false when the path does not resolve to an active object, and
        // the message names the path that was not found.
        Assert.True(Engine_host.click(Scene.window_path + path), path + " is not on screen");
        // 0.2 seconds at 0.1 seconds per frame rounds to 2 frames, so the click's follow-up Update
        // and any Invoke due by then have run.
        Engine_host.run(0.2f);
    }

    private static bool shown(string path)
    {
        // Find walks down from the roots and keeps only objects that are active themselves, so an
        // inactive ancestor also makes this false.
        return GameObject.Find(Scene.window_path + path) != null;
    }

    private static string text(string path)
    {
        // A missing object makes this throw a NullReferenceException instead of failing an assert.
        return GameObject.Find(Scene.window_path + path).GetComponent<Text>().text;
    }

    private static string tip
    {
        // The tip sits directly under UI_Root, not under the window path.
        get { return GameObject.Find("UI_Root/tip").GetComponent<Text>().text; }
    }

    private static string tip_text(string key)
    {
        // Expected tips come from the same language table the game uses, so the tests do not
        // depend on the wording.
        return Language_manager.get_value(Define.string_type.Tip, key);
    }

    [Fact]
    public void activities_window_shows_the_clicked_tabs_panel_alone()
    {
        Assert.True(shown("chengzhang"));
        click("tabs/danbi");
        Assert.True(shown("danbi"));
        Assert.False(shown("chengzhang"));
    }

    [Fact]
    public void growth_plan_bought_on_channel_0_then_its_level_reward_claimed()
    {
        Assert.Equal(Define.growing_diamond_list[0].ToString(), text("chengzhang/diamonds_0"));
        // The store stub returns whatever this flag holds, so the purchase below succeeds.
        Store.paid = true;
        click("chengzhang/buy");
        Assert.True(Game_Data.has_growth_plan);
        Assert.Equal(50, Game_Data.leiji_finished_count);
        Assert.True(shown("chengzhang/bought"));
        Assert.False(shown("chengzhang/buy"));

        click("chengzhang/btn_0");
        // Diamonds start at 100 in the built scene, so claiming level reward 0 adds
        // growing_diamond_list[0] on top of that.
        Assert.Equal(100 + Define.growing_diamond_list[0], Game_Data.diamond);
        Assert.Equal(Game_Data.diamond.ToString(), GameObject.Find("UI_Root/top_bar/diamond").GetComponent<Text>().text);
        Assert.Equal(tip_text("get_reward"), tip);
        Assert.True(shown("chengzhang/got_0"));
        Assert.True(shown("chengzhang/btn_1"));
    }

    [Fact]
    public void growth_plan_next_button_is_the_lower_of_both_lists_once_the_tribe_level_allows()
    {
        Game_Data.has_growth_plan = true;
        Game_Data.chengzhang_last_reward_id = 2;
        // Clicking the tab again makes the panel re-read Game_Data; with last reward 2 claimed,
        // button 3 stays hidden until the tribe level is raised.
        click("tabs/chengzhang");
        Assert.False(shown("chengzhang/btn_3"));

        Game_Data.tribe.level = 15;
        click("tabs/chengzhang");
        Assert.True(shown("chengzhang/btn_3"));
        Assert.False(shown("chengzhang/btn_4"));

        click("chengzhang/btn_3");
        Assert.Contains("1121 ID=4 SubID=1", log.ToString());
        // After this claim neither last-reward counter changes, yet reward 3 shows as got and
        // button 4 stays hidden.
        Assert.Equal(0, Game_Data.chengzhang_last_reward_id2);
        Assert.Equal(2, Game_Data.chengzhang_last_reward_id);
        Assert.Equal(100 + Define.growing_diamond_list[3], Game_Data.diamond);
        Assert.True(shown("chengzhang/got_3"));
        Assert.False(shown("chengzhang/btn_4"));
    }

    [Fact]
    public void growth_plan_on_a_wide_channel_keeps_its_texts_buys_in_the_store_and_has_its_own_rewards()
    {
        start(Define.Channel_Type.kWide);
        // On the wide channel the diamond text is a fixed 300 rather than the first entry of
        // growing_diamond_list.
        Assert.Equal("300", text("chengzhang/diamonds_0"));
        click("chengzhang/buy");
        Assert.Equal(tip_text("purchase_refused"), tip);
        Assert.False(Game_Data.has_growth_plan);

        Store.paid = true;
        click("chengzhang/buy");
        Assert.Equal(98, Game_Data.leiji_finished_count);
        click("chengzhang/btn_0");
        // 100 starting diamonds plus that channel's 300 gives 400.
        Assert.Equal(400, Game_Data.diamond);
        Assert.Equal(1, Game_Data.warehouse_stock.items[18]);
    }

    [Fact]
    public void single_recharge_claim_sends_the_channels_count()
    {
        // Only index 1 is made claimable, so button 0 stays hidden while button 1 shows.
        Game_Data.danbi_can_reward[1] = true;
        click("tabs/danbi");
        Assert.False(shown("danbi/btn_0"));
        click("danbi/btn_1");
        Assert.Contains("1122 Count=30", log.ToString());
        Assert.Equal(55000, Game_Data.gold);
        Assert.True(shown("danbi/got_1"));
        Assert.False(shown("danbi/btn_1"));

        // The log keeps the first part's lines, so the Contains check below relies on the
        // differing count, 5500 here against 30 before.
        start(Define.Channel_Type.kKoreaGoogle);
        Game_Data.danbi_can_reward[1] = true;
        click("tabs/danbi");
        click("danbi/btn_1");
        Assert.Contains("1122 Count=5500", log.ToString());
    }

    [Fact]
    public void login_claims_todays_reward_with_the_servers_new_hero()
    {
        click("tabs/denglu");
        click("denglu/btn_0");
        Assert.Equal(1, Game_Data.activity_login_day);
        Assert.Equal(6000, Game_Data.gold);
        Assert.Equal(2, Game_Data.warehouse_stock.items[11]);
        Hero hero = Game_Data.heroes[1007];
        Assert.Equal("Brann", hero.name);
        Assert.Equal(1, hero.level);
        Assert.Equal(new[] { 3, 12 }, hero.talents);
        Assert.True(shown("denglu/got_0"));
        Assert.False(shown("denglu/btn_0"));

        // Allowing a second login lets day 2 be claimed; its reward is a fish, so the hero list
        // still holds only the one hero from day 1.
        Game_Data.activity_can_login_today = true;
        click("tabs/denglu");
        click("denglu/btn_1");
        Assert.Equal(1, Game_Data.warehouse_stock.fish[38]);
        Assert.Single(Game_Data.heroes);
    }

    [Fact]
    public void redeem_code_is_taken_once_and_a_short_one_is_refused_before_sending()
    {
        click("tabs/duihuan");
        // Typing must reach an input field; a false result fails here before the apply click.
        Assert.True(Scene.type("SHORT"));
        click("duihuan/apply");
        Assert.Equal(tip_text("exchange_inavialable"), tip);
        // The short code is rejected before any request is sent, so no request line is logged.
        Assert.DoesNotContain("1123", log.ToString());

        Scene.type("WELCOME2026");
        click("duihuan/apply");
        Assert.Equal(tip_text("exchange_success"), tip);
        // The same valid code is refused the second time.
        click("duihuan/apply");
        Assert.Equal(tip_text("exchange_inavialable"), tip);
    }

    [Fact]
    public void festival_opens_with_its_background_rows_gift_icons_and_time_left()
    {
        click("tabs/jieri");
        Assert.Equal("Lantern Festival", text("jieri/bg/activity_bg_1/title_top"));
        Assert.Equal("3 days left", text("jieri/timer"));
        // Row 0 costs five of material 3; row 1 shows 12 held of the 20 it needs.
        Assert.Equal("Material 3 x5", text("jieri/rewards/row#0/cost"));
        Assert.Equal("Fish 46 x1", text("jieri/rewards/row#1/reward"));
        Assert.Equal("12/20", text("jieri/rewards/row#1/held"));
        click("jieri/gift_1");
        Assert.Equal("Material 3, you hold 12", tip);

        Game_Data.festival_activity.ending_time = DateTime.Now.AddHours(2);
        Engine_host.frame();
        // Two hours ahead minus the moments already passed leaves just under 2 hours, so one
        // frame's Update shows 01:59 and some seconds in clock form instead of days.
        Assert.Matches("^01:59:[0-9]{2} left$", text("jieri/timer"));
    }

    [Fact]
    public void festival_exchange_deducts_its_cost_or_tips_not_enough()
    {
        click("tabs/jieri");
        click("jieri/rewards/row#1/exchange");
        // Row 1 needs 20 of material 3 but 12 are held, so the exchange is refused without a
        // request.
        Assert.Equal(tip_text("festival_not_enough"), tip);
        Assert.DoesNotContain("1154", log.ToString());

        click("jieri/rewards/row#0/exchange");
        Assert.Equal(tip_text("festival_get_success"), tip);
        // Row 0 takes 5 of the 12 held, leaving 7, and both rows count the same material, so both
        // show 7.
        Assert.Equal(7, Game_Data.warehouse_stock.materials[3]);
        Assert.Equal(1, Game_Data.warehouse_stock.items[6]);
        Assert.Equal("7/5", text("jieri/rewards/row#0/held"));
        Assert.Equal("7/20", text("jieri/rewards/row#1/held"));
    }

    [Fact]
    public void festival_gift_is_refused_unpaid_and_granted_paid()
    {
        click("tabs/jieri");
        click("jieri/buy");
        Assert.Contains("1200 error: purchase refused", log.ToString());
        Assert.True(Game_Data.festival_activity.can_buy_gift);

        // The scene is rebuilt before paying, so the refused attempt above does not carry over
        // into this one.
        start(Define.Channel_Type.kMyGame);
        Store.paid = true;
        click("tabs/jieri");
        click("jieri/buy");
        Assert.False(Game_Data.festival_activity.can_buy_gift);
        Assert.Equal(1, Game_Data.warehouse_stock.totems[2]);
        Assert.Equal(22, Game_Data.warehouse_stock.materials[3]);
        Assert.False(shown("jieri/buy"));
    }

    [Fact]
    public void festival_end_closes_the_windows_and_opens_the_activities_without_it()
    {
        click("tabs/jieri");
        // An ending time in the past lets the next Updates close the festival; two frames are
        // enough.
        Game_Data.festival_activity.ending_time = DateTime.Now.AddSeconds(-1);
        Engine_host.run(0.2f);
        Assert.False(shown("jieri"));
        Assert.False(shown("tabs/jieri"));
        Assert.True(shown("chengzhang"));
        // "#1" asks for a second active sibling with that name, so null means the activities
        // window was reopened only once.
        Assert.Null(GameObject.Find("UI_Root/Huodong_popmenu#1"));
    }

    [Fact]
    public void cumulative_recharge_claims_in_order_as_the_sum_allows_by_channel()
    {
        Game_Data.leiji_finished_count = 150;
        click("tabs/leiji");
        // Rewards are claimed in order: button 1 shows only after button 0 is claimed.
        Assert.False(shown("leiji/btn_1"));
        click("leiji/btn_0");
        Assert.Contains("1121 ID=1 SubID=1", log.ToString());
        Assert.Equal(35000, Game_Data.gold);
        click("leiji/btn_1");
        Assert.Equal(10, Game_Data.warehouse_stock.materials[25]);
        Assert.False(shown("leiji/btn_2"));

        // On kKoreaOneStore the same sum of 150 does not reach the first reward, so button 0 stays
        // hidden.
        start(Define.Channel_Type.kKoreaOneStore);
        Game_Data.leiji_finished_count = 150;
        click("tabs/leiji");
        Assert.False(shown("leiji/btn_0"));
    }

    [Fact]
    public void welfare_shows_the_count_and_claims_in_order()
    {
        click("tabs/quanmin");
        Assert.Equal("35", text("quanmin/count"));
        click("quanmin/btn_0");
        Assert.Contains("1121 ID=3 SubID=1", log.ToString());
        Assert.Equal(25000, Game_Data.gold);
        click("quanmin/btn_1");
        // The second welfare reward adds 80000 gold to the first one's 25000.
        Assert.Equal(105000, Game_Data.gold);
        Assert.False(shown("quanmin/btn_2"));
    }

    [Fact]
    public void first_recharge_shows_its_price_and_is_granted_only_when_paid()
    {
        click("tabs/shouchong");
        Assert.Equal("6", text("shouchong/price"));
        click("shouchong/five_star");
        Assert.Equal("Fish 46, you hold 0", tip);
        click("shouchong/buy");
        Assert.Contains("1200 error: purchase refused", log.ToString());
        Assert.False(Game_Data.has_got_first_gift);

        start(Define.Channel_Type.kMyGame);
        Store.paid = true;
        click("tabs/shouchong");
        click("shouchong/buy");
        Assert.True(Game_Data.has_got_first_gift);
        // The paid price of 6 is added to the cumulative recharge count.
        Assert.Equal(6, Game_Data.leiji_finished_count);
        Assert.True(shown("shouchong/bought"));
        Assert.False(shown("shouchong/buy"));
    }

    [Fact]
    public void first_recharge_on_a_wide_channel_is_granted_after_five_seconds_behind_the_blocker()
    {
        start(Define.Channel_Type.kWide);
        click("tabs/shouchong");
        click("shouchong/buy");
        Assert.Equal(tip_text("purchase_refused"), tip);
        // A refused purchase shows the tip and puts up no blocker.
        Assert.Null(GameObject.Find("UI_Root/blocker"));

        Store.paid = true;
        click("shouchong/buy");
        Assert.NotNull(GameObject.Find("UI_Root/blocker"));
        // The click already ran 0.2 seconds, so 4.5 more brings it to 4.7 seconds with no grant
        // yet; the next 0.5 brings it to 5.2 seconds, past the five-second delay.
        Engine_host.run(4.5f);
        Assert.False(Game_Data.has_got_first_gift);
        Assert.False(Define.has_call_back);
        Engine_host.run(0.5f);
        Assert.True(Game_Data.has_got_first_gift);
        Assert.True(Define.has_call_back);
        Assert.Null(GameObject.Find("UI_Root/blocker"));
    }

    [Fact]
    public void a_request_without_answer_holds_the_buttons_until_the_time_out()
    {
        click("tabs/shouchong");
        click("shouchong/buy");
        click("tabs/quanmin");
        click("quanmin/btn_0");
        // The unpaid first-recharge purchase is still pending, so the welfare claim sends nothing
        // while it waits.
        Assert.DoesNotContain("1121", log.ToString());

        // The three clicks after the purchase ran 0.6 seconds, so this reaches 9.6 seconds without
        // a time-out; the next 0.5 seconds passes 10 and shows the time-out tip.
        Engine_host.run(9f);
        Assert.False(Define.has_call_back);
        Engine_host.run(0.5f);
        Assert.Equal(tip_text("time_out"), tip);
        click("quanmin/btn_0");
        Assert.Equal(25000, Game_Data.gold);

        // The pending welfare claim finishes within the next 11 seconds and shows the reward tip.
        Engine_host.run(11f);
        Assert.Equal(tip_text("get_reward"), tip);
    }
}
