/*
 * Redeems a typed code: input_change copies the field text, apply_code checks its length and sends
 * request 1123, and the reply shows a success or failure tip.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class duihuan_manager : MonoBehaviour
{
    public InputField input_txt;

    private string code_str = string.Empty;

    public void input_change()
    {
        code_str = input_txt.text;        
    }

    public void apply_code()
    {
        // Codes shorter than 10 or longer than 20 characters get the failure tip and are never
        // sent. This check runs even while a request is pending.
        if(code_str.Length < 10
            || code_str.Length > 20)
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip,"exchange_inavialable"));

            return;
        }

        if (!Define.has_call_back)
        {
            return;
        }

        Define.has_call_back = false;
       
        ActionParam p = new ActionParam();         
        p["Code"] = code_str;

        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(1123, duihuan_callback, p, true);

        TimeOutManager.getInstance().start_timer();
    }

    void duihuan_callback(ActionResult r)
    {
        // Convert.ToBoolean treats any nonzero VALUE as success and 0 as failure.
        int value = int.Parse(r["VALUE"].ToString());

        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        if (Convert.ToBoolean(value))
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "exchange_success"));
        } 
        else
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "exchange_inavialable"));
        }
    }
}
