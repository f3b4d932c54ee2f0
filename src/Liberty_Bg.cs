/*
 * Holds the festival background's texts: a top title with two infos, and a bottom title with
 * three.
 */
using UnityEngine;
using UnityEngine.UI;

/// the festival's background (prefab Prefabs/UI/Activity/activity_bg_N)
public class Liberty_Bg : MonoBehaviour
{
    public Text title_top, info_top_1, info_top_2;
    public Text title_bottom, info_bottom_1, info_bottom_2, info_bottom_3;
}
