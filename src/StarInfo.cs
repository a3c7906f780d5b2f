/*
 * Star prop item whose own Type property hides PropItem.Type with a StarType.
 */
using UnityEngine;

public class StarInfo : PropItem
{
    public StarType Type { get; set; }
    public StarInfo()
    {
    }
    public PropItemType GetPropItemType()
    {
        return PropItemType.Star;
    }
}
