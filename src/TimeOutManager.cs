using UnityEngine;

/// on the UI root: frees the buttons when a request's answer does not come in time
public class TimeOutManager : MonoBehaviour
{
    private const float time_out_seconds = 10f;

    private static TimeOutManager instance;

    public static TimeOutManager getInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public void start_timer()
    {
        CancelInvoke("time_out");
        Invoke("time_out", time_out_seconds);
    }

    public void stop_timer()
    {
        CancelInvoke("time_out");
    }

    void time_out()
    {
        Define.has_call_back = true;
        Common.tip(Language_manager.get_value(Define.string_type.Tip, "time_out"));
    }
}
