/*
 * Looks up display texts by string type and key in a fixed table, and fills a {0} placeholder by
 * text replacement.
 */
using System.Collections.Generic;

public class Language_manager
{
    private static readonly Dictionary<Define.string_type, Dictionary<string, string>> texts = new Dictionary<Define.string_type, Dictionary<string, string>>
    {
        {
            Define.string_type.Tip, new Dictionary<string, string>
            {
                { "get_reward", "Reward received" },
                { "exchange_inavialable", "This code is not valid" },
                { "exchange_success", "Code redeemed" },
                { "festival_not_enough", "Not enough materials" },
                { "festival_get_success", "Exchanged" },
                { "time_out", "The server did not answer" },
                { "purchase_refused", "The purchase was refused" },
                { "item_2", "Material {0}" },
                { "item_3", "Item {0}" },
                { "item_4", "Totem {0}" },
                { "item_5", "Fish {0}" },
                { "held", "you hold {0}" },
            }
        },
        {
            Define.string_type.Activity, new Dictionary<string, string>
            {
                { "remain_days", "{0} days left" },
                { "remain_time", "{0} left" },
            }
        },
    };

    public static string get_value(Define.string_type type, string key)
    {
        // An unknown type or key throws KeyNotFoundException; there is no fallback text.
        return texts[type][key];
    }

    public static string get_value_with_inserted_parameter_value(Define.string_type type, string key, string value)
    {
        // Replaces every "{0}"; for example, (Tip, "item_3", "7") gives "Item 7". A text without
        // "{0}" comes back unchanged.
        return get_value(type, key).Replace("{0}", value);
    }
}
