/*
 * Payment front end over ItemManager and GMGSDK. A purchase looks up the charge id for the item in
 * DataManager.Instance.PayConfigItems and hands it to GMGSDK.DoCharge with the caller's callback;
 * crediting the item is a separate AddItem call. Using an item sends a consume log to the SDK and
 * then deducts through ItemManager.
 */
using System;

/// <summary>
/// 支付管理类
/// </summary>
public class Payment
{
    private static Payment mInstance;

    public static Payment Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Payment();
            }
            return mInstance;
        }
    }
    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="itemId">道具id</param>
    /// <param name="itemFor">购买该道具可使用的道具id</param>
    /// <param name="consumePath">购买渠道</param>
    public void StartBuyItem(ItemIdEnum itemId, ItemIdEnum itemFor, int consumePath,Action<bool> buyBack)
    {
		// isPaying is raised before the charge starts and is not cleared in this class.
		DataManager.Instance.isPaying = true;
        GMGSDK.DoCharge(GetPayConfigCid(itemId), true, (int)itemFor, consumePath, buyBack);
    }
    /// <summary>
    /// 购买完成表示成功支付金额 （将对应道具加到背包）
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="num"></param>
    public void AddItem(ItemIdEnum itemId, int num)
    {
        ItemManager.Instance.AddItem(itemId, num);
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="num"></param>
    /// <param name="forItemId"></param>
    /// <param name="panelType"></param>
    /// <returns></returns>
    public bool UseItem(ItemIdEnum itemId, int num, ItemIdEnum forItemId, EnumUIType panelType)
    {
        // The consume log is sent before the deduction and whatever its result.
        GMGSDK.SendConsumeLog(true, num, (int)itemId, (int)forItemId, (int)panelType);
        return ItemManager.Instance.UseItem(itemId, num);
    }
    /// <summary>
    /// 获取道具数量
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public int GetItem(ItemIdEnum itemId)
    {
        return ItemManager.Instance.GetItem(itemId);
    }

    /// <summary>
    /// 获取道具支付的cid
    /// </summary>
    public int GetPayConfigCid(ItemIdEnum itemId)
    {
        // The first entry with a matching itemType wins; 0 is returned when none matches.
        for (int i = 0; i < DataManager.Instance.PayConfigItems.Length; i++)
        {
            if (itemId == DataManager.Instance.PayConfigItems[i].itemType)
            {
                return DataManager.Instance.PayConfigItems[i].chargId;
            }
        }

        return 0;
    }

	/// <summary>
	/// 获取道具支付的信息框
	/// </summary>
	public PayConfig GetPayConfig(ItemIdEnum itemId)
	{
		// Without a match a default-constructed PayConfig is returned rather than null.
		PayConfig config = new PayConfig ();
		for (int i = 0; i < DataManager.Instance.PayConfigItems.Length; i++)
		{
			if (itemId == DataManager.Instance.PayConfigItems[i].itemType)
			{
				config = DataManager.Instance.PayConfigItems [i];
				break;
			}
		}
		return config;
	}

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void ExitGame()
    {
        // Application.Quit has no effect when running in the editor.
        UnityEngine.Application.Quit();
    }

}
