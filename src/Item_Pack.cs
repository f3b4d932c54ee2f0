public class Item_Pack
{
    /// 2 material, 3 item, 4 totem, 5 fish
    public int class_index;
    public int type_index;
    public int amount;
}
