/*
 * Creates one shared Preload on the first getInstance and returns that same one afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class Preload
{
    private static Preload instance;

    /// currency icons by Define.money_icon_index (blank placeholder art)
    public List<Sprite> money_icon = new List<Sprite> { new Sprite { name = "money_icon" } };

    public static Preload getInstance()
    {
        if (instance == null)
        {
            instance = new Preload();
        }
        return instance;
    }
}
