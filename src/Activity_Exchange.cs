public class Activity_Exchange
{
    public int activity_index;
    public int activity_sub_id;
    /// the materials it costs
    public Item_Pack conditions;
    public Item_Pack rewards;
}
