/*
 * Lazily created singleton that keeps item counts in PlayerPrefs under the key "Item" followed by
 * the numeric enum value. AddItem and UseItem both go through DealChangeItem, which writes and
 * saves only when the balance would not drop below zero.
 */
using UnityEngine;

public class ItemManager
{
    private static ItemManager mInstance; 

    // Use this for initialization
    public ItemManager()
    {

    }

    public  static ItemManager Instance
    {
        get
        {
            if(mInstance == null)
            {
                mInstance = new ItemManager();
            }
            return mInstance;
        }
    }

    public int GetItem(ItemIdEnum itemId)
    {
        return PlayerPrefs.GetInt("Item" + (int)itemId, 0);
    }

    public void AddItem(ItemIdEnum itemId, int num)
    {
        DealChangeItem((int)itemId, num);
    }

    public bool UseItem(ItemIdEnum itemId, int num)
    {
        return DealChangeItem((int)itemId, -num);
    }

    private bool DealChangeItem(int itemId, int nums)
    {
        bool isSucceed;
        var key = "Item" + itemId;

        int num = PlayerPrefs.GetInt(key, 0);
        // Example: with 3 stored, UseItem 5 gives nums -5 and 3 >= 5 fails, so nothing changes and
        // false is returned; UseItem 3 leaves 0 and returns true.
        if (nums >= 0 || num >= -nums)
        {
            num += nums;
            PlayerPrefs.SetInt(key, num);
            
            PlayerPrefs.Save();
            isSucceed = true;
        }
        else
        {
            isSucceed = false;
        }

        return isSucceed;
    }
}
