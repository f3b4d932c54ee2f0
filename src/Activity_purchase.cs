using UnityEngine;

/// buys a pack from the store; success_call_back runs only when the store says paid
public class Activity_purchase : MonoBehaviour
{
    public delegate void CallBack();

    public CallBack success_call_back;

    public void apply_buy_activity(int index)
    {
        if (Store.buy(index))
        {
            success_call_back();
        }
        else
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "purchase_refused"));
        }
    }
}
