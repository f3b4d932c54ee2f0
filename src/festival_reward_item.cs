using UnityEngine;
using UnityEngine.UI;

/// a festival exchange row (prefab Prefabs/UI/festival_element); btn_obj is a direct child
public class festival_reward_item : MonoBehaviour
{
    public GameObject btn_obj;
    public Text cost_txt, reward_txt, amount_txt;
    public Activity_Exchange exchange;

    public void init(Activity_Exchange exchange)
    {
        this.exchange = exchange;
        cost_txt.text = Icon_container.item_text(exchange.conditions.class_index, exchange.conditions.type_index) + " x" + exchange.conditions.amount;
        reward_txt.text = Icon_container.item_text(exchange.rewards.class_index, exchange.rewards.type_index) + " x" + exchange.rewards.amount;
        refresh_amount();
    }

    /// held against needed of the cost material
    public void refresh_amount()
    {
        amount_txt.text = Game_Data.warehouse_stock.materials[exchange.conditions.type_index] + "/" + exchange.conditions.amount;
    }
}
