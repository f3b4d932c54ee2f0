public class Define
{
    public enum Channel_Type { kMyGame = 0, kWide, kWideA, kKoreaOneStore, kKoreaGoogle }

    public enum string_type { Tip, Activity }

    public enum UI_popmenu { Huodong_popmenu }

    /// one request at a time: false while a request waits for its answer
    public static bool has_call_back = true;

    public static UI_Root_manager UI_Root_mngr;

    /// growth plan diamonds outside the Wide channels (chengzhang_manager cases 0 to 6, 16 and 26)
    public static int[] growing_diamond_list = new int[] { 200, 300, 400, 500, 600, 800, 1000, 1200, 1500 };

    /// price texts by the index that Activity_purchase.apply_buy_activity takes
    public static string[] diamond_price_list = new string[] { "1", "3", "12", "30", "68", "128", "6", "18", "328", "98" };

    public static int money_icon_index = 0;
}
