/*
 * Tweens the pen's z rotation over 0.1 s to 5 + 30 * ((length / 2) % 1) degrees, so length 1 gives
 * 20 and the angle cycles from 5 to 35 every 2 units.
 */
using DG.Tweening;
using UnityEngine;

public class Pen : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public void UpdateLineLength(float length)
    {
        float startAngle = 20;
        float r = ((length / 2) % 1);
        float angle = r * 30 - (15) + startAngle;
        transform.DORotate(new Vector3(0.0f, 0.0f, angle), 0.1f);
    }
}
