/*
 * Loops a slide along local X without end: the object snaps to `from`, moves to `to` over
 * `duration`, then waits 2 s.
 */
using DG.Tweening;
using UnityEngine;

public class MoveHorizontal : MonoBehaviour
{
    public float from;
    public float to;
    public float duration = 0.3f;
    private void Start()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOLocalMoveX(from,0));
        sequence.Append(transform.DOLocalMoveX(to, duration));
        sequence.AppendInterval(2f);
        sequence.SetLoops(-1);
    }
}
