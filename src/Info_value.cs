using UnityEngine;

/// the item an icon shows
public class Info_value : MonoBehaviour
{
    public int class_index;
    public int type_index;
}
