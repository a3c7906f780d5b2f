/*
 * Base data for a purchasable prop: paid flag, type and coin cost; GetPropItemType returns Type
 * unless overridden.
 */
using UnityEngine;

public class PropItem
{
    public bool IsPaid { get; set; }//是否已经支付过了，false则表示已经被Coins购买过
    public PropItemType Type { get; set; }
    public int CostCoin { get; set; }
    public PropItem()
    {
    }
    public void SetPaid(bool isPaid)
    {
        IsPaid = isPaid;
    }
    public virtual PropItemType GetPropItemType()
    {
        return Type;
    }
}
