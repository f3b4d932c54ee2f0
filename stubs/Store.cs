// Stand-in for the app store's billing: it answers unpaid; only a test's own call sets paid.
using UnityEngine;

public static class Store
{
    public static bool paid;

    public static bool buy(int product_index)
    {
        Debug.Log("store: product " + product_index + (paid ? " paid" : " refused, unpaid"));
        return paid;
    }
}
