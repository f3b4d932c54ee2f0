/*
 * Player state in static fields shared by every panel, set by login and changed by the add_new_
 * methods. Warehouse stock is kept per class in Stock dictionaries.
 */
using System.Collections.Generic;

/// the player's state, as the server's login gives it
public class Game_Data
{
    public class Tribe
    {
        public int level;
    }

    /// amounts by type, 0 when none
    public class Stock : Dictionary<int, int>
    {
        /// <summary>
        /// Hides the Dictionary indexer so a missing type reads 0 instead of throwing; materials[7]
        /// += 2 on an empty Stock stores 2. This holds only when accessed through a Stock
        /// reference; the base indexer throws.
        /// </summary>
        public new int this[int type]
        {
            get
            {
                int amount;
                return TryGetValue(type, out amount) ? amount : 0;
            }
            set { base[type] = value; }
        }
    }

    public class Warehouse
    {
        public Stock materials = new Stock();
        public Stock items = new Stock();
        public Stock totems = new Stock();
        public Stock fish = new Stock();
    }

    public static int gold, diamond;

    public static bool has_growth_plan, has_got_first_gift;
    public static int fuli_finished_count, fuli_last_reward_id;
    public static int leiji_finished_count, leiji_last_reward_id;
    /// the last claimed index, -1 for none
    public static int chengzhang_last_reward_id, chengzhang_last_reward_id2;
    public static bool[] danbi_can_reward = new bool[6], danbi_has_reward = new bool[6];
    public static int activity_login_day;
    public static bool activity_can_login_today;

    public static Tribe tribe = new Tribe();
    public static Dictionary<int, Hero> heroes = new Dictionary<int, Hero>();
    public static Festival_Activity festival_activity;
    public static Warehouse warehouse_stock = new Warehouse();

    public static void add_new_item(int type, int amount)
    {
        warehouse_stock.items[type] += amount;
    }

    public static void add_new_fish(int type, int amount)
    {
        warehouse_stock.fish[type] += amount;
    }

    public static void add_new_material(int type, int amount)
    {
        warehouse_stock.materials[type] += amount;
    }

    public static void add_new_totem(int type, int amount)
    {
        warehouse_stock.totems[type] += amount;
    }

    /// <summary>
    /// Replaces any hero already stored under the same id with a new one at the given level.
    /// </summary>
    public static void add_new_hero(int id, int level, int count)
    {
        heroes[id] = new Hero { id = id, level = level };
    }
}
