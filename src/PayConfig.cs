using System;

/// <summary>
/// 支付配置: one purchasable item, filled in DataManager's inspector (PayConfigItems).
/// </summary>
[Serializable]
public class PayConfig
{
    public ItemIdEnum itemType;
    /// <summary>
    /// SDK charge id passed to GMGSDK.DoCharge.
    /// </summary>
    public int chargId;
    /// <summary>
    /// Amount granted, e.g. diamonds per shop video for ShopVideoZuanShi.
    /// </summary>
    public int numGet;
}
