/// <summary>
/// Plain data for one item: a type, icon name, id, price and level pair; the id is written only by
/// the int constructor, price and max level are read-only with nothing here assigning them, and
/// UseGood and AddGood are empty virtual hooks.
/// </summary>
public class BaseGood
{
    public GoodType type;
    int itemId;
    public string IconName;
    int price;
    int level;
    int maxLevel;
    public int mItemId
    {
        get
        {
            return itemId;
        }
        private set
        {
            itemId = value;
        }
    }
    public int mPrice
    {
        get
        {
            return price;
        }
    }
    public int mLevel
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
        }
    }
    public int mMaxLevel
    {
        get
        {
            return maxLevel;
        }
    }

    public BaseGood(int itemId)
    {
        mItemId = itemId;
    }

    public BaseGood()
    {
    }

    public virtual void UseGood(int count)
    {

    }
    public virtual void AddGood(int count)
    {

    }
}
