/*
 * Static helpers for panels: a tip in the UI root's tip text, a clickable MyButton on an object,
 * and a Vector2.
 */
using UnityEngine;

public class Common
{
    public static void tip(string tip_str)
    {
        Define.UI_Root_mngr.tip_txt.text = tip_str;
    }

    /// the button takes presses
    public static void setButtonEventListener(GameObject btn)
    {
        MyButton.Get(btn);
    }

    public static Vector2 set_v2(float x, float y)
    {
        return new Vector2(x, y);
    }
}
