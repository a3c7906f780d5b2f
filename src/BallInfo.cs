/*
 * Prop item that carries a ball type and reports the Ball kind.
 */
using UnityEngine;

public class BallInfo : PropItem
{
    public BallType Type { get; set; }

    public override PropItemType GetPropItemType()
    {
        return PropItemType.Ball;
    }
}
